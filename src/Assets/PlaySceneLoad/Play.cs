/*
 * Loads the Level1 scene when this UI object is clicked, after logging the clicked object's name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Play : MonoBehaviour, IPointerClickHandler
{
    
    public void OnPointerClick(PointerEventData pointerEventData)
    {
        Debug.Log(name + " Game Object Clicked!");
        SceneManager.LoadScene("Level1");
    }
}
