/*
 * Holds a player score, a round score and per-part point weights. Start resets both scores to
 * zero, clears the generatedFace slots and shows the zero score.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreScript : MonoBehaviour
{
    public int playerScore;
    public int roundScore;
    public Text scoreText;

    [SerializeField] private int hairScore = 1;
    [SerializeField] private int eyeScore = 2;
    [SerializeField] private int chinScore = 3;
    [SerializeField] private int noseScore = 5;

    [SerializeField] private int allBonusScore = 4;

    public SpriteRenderer[] generatedFace;

    // Start is called before the first frame update
    void Start()
    {
        // Sets every element to null without shrinking the array. generatedFace must be assigned,
        // or this throws.
        System.Array.Clear(generatedFace, 0, generatedFace.Length);
        playerScore = 0;
        roundScore = 0;
        scoreText.text = "Score: " + playerScore;

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
