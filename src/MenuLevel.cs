/*
 * Loads the Level1 scene on a left click while the cursor is over this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuLevel : MonoBehaviour
{
    public void OnMouseOver()
    {
        if (Input.GetMouseButtonDown(0))
        {
            SceneManager.LoadScene("Level1");
        }
    }
}
