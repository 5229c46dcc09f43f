/*
 * Keeps this GameObject alive across scene loads, so playback continues.
 */
using UnityEngine;

public class music : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }   
}
