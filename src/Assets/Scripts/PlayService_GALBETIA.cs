/*
 * A Unity component whose Start and Update do nothing.
 */
using UnityEngine;

public class PlayService_GALBETIA : MonoBehaviour {

    void Start() {

    }
	
    void Update() {
	
	}
}
