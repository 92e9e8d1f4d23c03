/*
 * Clears the game manager's isQuestion flag and loads the home scene, and gives callers the
 * question scene's component through a lazily found static instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The question scene: goes back to the home scene.
/// </summary>
public class Scene_Question : MonoBehaviour
{
    protected static Scene_Question instance;
    public static Scene_Question Instance
    {
        get
        {
            if (instance == null)
            {
                // When none exists, this logs an error and returns null, leaving instance null so
                // the next access searches again.
                instance = (Scene_Question)FindObjectOfType(typeof(Scene_Question));
                if (instance == null)
                {
                    Debug.LogError("Scene_Question Instance Error");
                }
            }
            return instance;
        }
    }

    public void CloseQuestion()
    {
        Manager_Game.Instance.isQuestion = false;
        SceneManager.LoadScene("Scene_Home");
    }
}
