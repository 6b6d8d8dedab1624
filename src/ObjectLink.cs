/*
 * Holds an inspector-filled object array; IntroMgr picks a hero model from it by hero id.
 */
using UnityEngine;

public class ObjectLink : MonoBehaviour {

    public GameObject[] _object;

}
