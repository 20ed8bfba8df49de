/*
 * Main menu. Each of two buttons loads a different scene, Credits and Back swap between the
 * instructions and the credits text, and Exit quits. Start attaches every listener and sets the
 * initial visibility.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class MainMenu : MonoBehaviour
{
    public Button player1;
    public Button player2;
    public Button credits;
    public Button exit;
    public Button back;

    public GameObject creditsText;
    public GameObject instructions;


    // Start is called before the first frame update
    void Start()
    {
        player1.onClick.AddListener(Player1);
        player1.gameObject.SetActive(true);
        player2.onClick.AddListener(Player2);
        player2.gameObject.SetActive(true);
        credits.onClick.AddListener(Credits);
        credits.gameObject.SetActive(true);
        exit.onClick.AddListener(Exit);
        exit.gameObject.SetActive(true);
        back.onClick.AddListener(Back);
        back.gameObject.SetActive(false);

        creditsText.SetActive(false);
        instructions.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Player1() {
        // Loads by scene name, so this must match a scene in the build.
        SceneManager.LoadScene("FaceCreator");
    }

    void Player2() {
        SceneManager.LoadScene("FaceSelector");
    }

    /// <summary>
    /// Hides both player buttons and Credits, leaving Exit and Back visible. Back restores the
    /// layout Start set.
    /// </summary>
    void Credits() {
        creditsText.SetActive(true);
        instructions.SetActive(false);
        back.gameObject.SetActive(true);
        credits.gameObject.SetActive(false);
        player1.gameObject.SetActive(false);
        player2.gameObject.SetActive(false);
    }

    void Back() {
        creditsText.SetActive(false);
        instructions.SetActive(true);
        back.gameObject.SetActive(false);
        credits.gameObject.SetActive(true);
        player1.gameObject.SetActive(true);
        player2.gameObject.SetActive(true);
    }

    void Exit() {
        // Has no effect when running inside the Unity editor.
        Application.Quit();
    }
}
