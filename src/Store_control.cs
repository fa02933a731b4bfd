/*
 * Two button handlers: one loads the scene named menu_scene, replacing the current one, and the
 * other hides the pause panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Store_control : MonoBehaviour
{
    public GameObject pause_panel;
    public void load_menu_scene()
    {
        SceneManager.LoadScene("menu_scene");
    }
    public void hide_panel()
    {
        pause_panel.SetActive(false);
    }
}
