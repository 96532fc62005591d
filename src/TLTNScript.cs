/*
 * Runs a spoken-question puzzle. The mic button becomes interactable while the player stands in
 * the trigger and the puzzle is idle. PlayAudio plays the question StartLoad picked; once the clip
 * has had time to finish, Generate fills the answer places and launches the side boulders. Reset
 * clears all of that and picks a new question, so StartLoad or Reset must run before the first
 * PlayAudio.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TLTNScript : MonoBehaviour
{




    public List<AudioClip> questionAudios;
    public List<TextAsset> questionAnswers;
    public List<string> answers;

    public int questionID;

    public string currentQuestionAnswer = string.Empty;

    public TextAsset listOfCorrectAnswers;

    public List<GameObject> answerPlaces;

    public Transform centerTarget;


    public List<TLTNBoulder> sideBoulders;

    public GameObject micObject;

    public bool activated;

    // Use this for initialization
    void Start()
    {


    }

    void Shuffle(List<string> _answers)
    {

        for (int i = 0; i < _answers.Count; i++)
        {

            string temp = _answers[i];
            // Random.Range with ints excludes the upper bound, so each slot swaps with itself or a
            // later one, giving a Fisher-Yates shuffle.
            int randomIndex = Random.Range(i, _answers.Count);
            _answers[i] = _answers[randomIndex];
            _answers[randomIndex] = temp;
        }

    }


    public bool CheckAnswer(string answer)
    {

        foreach (GameObject ob in answerPlaces)
        {

        }

        // Matching is by substring, so any answer containing the correct text counts.
        if (answer.Contains(currentQuestionAnswer))
        {


            return true;
        }
        else
        {
            return false;
        }



    }


    public void Reset()
    {

        micObject.GetComponent<Button>().interactable = false;
        foreach (TLTNBoulder b in sideBoulders)
        {
            b.Reset();

        }

        foreach (GameObject o in answerPlaces)
        {

            o.GetComponent<BoxCollider2D>().enabled = false;
            o.GetComponent<TLTNAnswer>().ResetBoulder();


        }



        StartLoad();
        activated = false;
    }


    public void StartLoad()
    {


        questionID = Random.Range(0, questionAudios.Count);
        //get the random question 's audio
        micObject.GetComponent<AudioSource>().clip = questionAudios[questionID];



    }

    public void PlayAudio()
    {
        activated = true;

        micObject.GetComponent<AudioSource>().Stop();
        micObject.GetComponent<AudioSource>().Play();
        micObject.GetComponent<Button>().interactable = false;

        // Generate is invoked by name after the clip length, measured in scaled time.
        Invoke("Generate", micObject.GetComponent<AudioSource>().clip.length);
    }
    public void Generate()
    {



        answers = new List<string>(questionAnswers[questionID].text.Split("\n"[0]));
        // Drops the last split element, which is empty when the text ends in a newline.
        answers.RemoveAt(answers.Count - 1);
        Shuffle(answers);


        List<string> temp = new List<string>(listOfCorrectAnswers.text.Split("\n"[0]));
        temp.RemoveAt(temp.Count - 1);

        // questionAudios, questionAnswers and the lines of the correct-answer list are all indexed
        // by questionID, so they must keep the same order.
        currentQuestionAnswer = temp[questionID];

        // Each answer place needs an answer line; fewer lines than places throws.
        for (int i = 0; i < answerPlaces.Count; i++)
        {

            ////marking which answer is correct
            answerPlaces[i].GetComponent<TLTNAnswer>().Init(answers[i], answers[i].Contains(currentQuestionAnswer));

        }
        foreach (TLTNBoulder b in sideBoulders)
        {

            b.Launch();
        }

    }




    void OnTriggerEnter2D(Collider2D Col)
    {
        if (Col.CompareTag("Player") && !activated)
        {
            micObject.GetComponent<Button>().interactable = true;
        }
    }



    void OnTriggerExit2D(Collider2D Col)
    {
        if (Col.CompareTag("Player"))
        {
            micObject.GetComponent<Button>().interactable = false;

        }
    }
}
