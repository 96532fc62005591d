/*
 * Dispatches a trap's trigger and reset to the sibling component that matches its trapType, so the
 * trap behaviour lives in those components and this class only routes calls. Action runs the
 * type's behaviour and then, for one-shot traps, hides the sprite and disables the collider so the
 * trap cannot fire again. Restore undoes that first and then resets the type's component. Types
 * whose branches are empty do nothing here.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralTrap : MonoBehaviour
{

    public trapType type;

    public bool isOnce;



    public void Action()
    {
        if (type == trapType.moveX)
        {

        }

        if (type == trapType.moveY)
        {
        }

        if (type == trapType.spike)
        {
            // Each type's component must be on this same GameObject; if it is missing,
            // GetComponent finds nothing and the call throws.
            GetComponent<SpikeTriggerUp>().MoveObjectUpSurprise();

        }

        if (type == trapType.spikeTrigger)
        {
        }

        if (type == trapType.triggerObject)
        {
            GetComponent<TriggerObject>().TriggerTheObject();


        }

        if (type == trapType.dissapear)
        {
        }

        if (type == trapType.appear)
        {
        }

        if (type == trapType.triggerObjects)
        {
            GetComponent<TriggerObjects>().TriggerTheObject();
        }

        if (type == trapType.animate)
        {

            GetComponent<TriggeringAnimation>().Action();
        }

        if (isOnce)
        {
            // The sprite is optional, so it is checked first, while a Collider2D is required.
            if (GetComponent<SpriteRenderer>())
            {
                GetComponent<SpriteRenderer>().enabled = false;
            }

            GetComponent<Collider2D>().enabled = false;
        }


    }


    public void Restore()
    {
        // Showing the sprite and re-enabling the collider lets a one-shot trap fire again after a reset.
        if (isOnce)
        {
            if (GetComponent<SpriteRenderer>())
            {
                GetComponent<SpriteRenderer>().enabled = true;
            }

            GetComponent<Collider2D>().enabled = true;
        }


        if (type == trapType.moveX)
        {

        }

        if (type == trapType.moveY)
        {
        }

        if (type == trapType.spike)
        {

            GetComponent<SpikeTriggerUp>().Restore();
        }

        if (type == trapType.spikeTrigger)
        {

        }

        if (type == trapType.triggerObject)
        {

            GetComponent<TriggerObject>().Restore();
        }

        if (type == trapType.dissapear)
        {
            GetComponent<Dissapear>().Restore();
        }

        if (type == trapType.appear)
        {
            GetComponent<Appear>().Restore();
        }

        if (type == trapType.moveX)
        {

            // A moveX trap needs a MoveToTarget component on this object for the reset to succeed.
            GetComponent<MoveToTarget>().Restore();
        }

        if (type == trapType.triggerObjects)
        {
            GetComponent<TriggerObjects>().Restore();
        }

        if (type == trapType.animate)
        {
            GetComponent<TriggeringAnimation>().Restore();
        }




    }
}
