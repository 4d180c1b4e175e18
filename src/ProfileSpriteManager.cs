/*
 * A component with empty Start and Update, so attaching it does nothing.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ProfileSpriteManager : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        
    }
}
