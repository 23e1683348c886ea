/*
 * Component whose Start and startDougaKakunin bodies are both empty.
 */
using UnityEngine;

public class Douga : MonoBehaviour {

    void Start()
    {
    }
    
	public void startDougaKakunin()
    {
    }
}
