/*
 * Spawns each listed prefab at the given position, unrotated, and destroys every copy half a
 * second later.
 */
using System.Collections.Generic;
using UnityEngine;

public class AfterEffects : MonoBehaviour
{

    public List<GameObject> toBeInstantiated;

    public void Effect(Vector3 _position)
    {


        foreach (GameObject _particle in toBeInstantiated)
        {

            Destroy(Instantiate(_particle, _position, Quaternion.identity), 0.5f);

        }


    }
}
