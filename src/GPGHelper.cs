/*
 * Keeps a persistent helper with login state and saved data, and adds unscaled frame time each
 * Update, so GPGPlayTime keeps counting while Time.timeScale is 0.
 */
using UnityEngine;

public class GPGHelper : MonoBehaviour
{
    public static GPGHelper Instance
    {
        get;
        set;
    }

    public bool IsLoggedIn;

    public double GPGPlayTime;
    public byte[] SavedData;
    public bool IsLoad = true;
    public Texture2D Savedss;
    // Start is called before the first frame update
    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(this);
        GPGPlayTime = 0;

    }
    private void Update()
    {
        GPGPlayTime += Time.unscaledDeltaTime;

    }
}
