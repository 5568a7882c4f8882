/*
 * Each frame, stores the current score as Highscore in PlayerPrefs when it beats the saved value.
 * It then shows the saved best on child 0, the next rank threshold on child 1 and a rank sprite on
 * child 2. The thresholds are 10, 30, 50, 80, 120 and 200, and the sprites Rank_0 to Rank_5 come
 * from Sprites/assets.
 */
using System.Linq;
using UnityEngine;

public class HighscoreManager : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // The Score text is parsed as an integer, so it must hold digits only.
        int score = int.Parse(GameObject.Find("Score").GetComponent<CustomCharText>().text);
        // A missing key reads as 0, so the first positive score is saved.
        if (PlayerPrefs.GetInt("Highscore") < score) {
            PlayerPrefs.SetInt("Highscore", int.Parse(GameObject.Find("Score").GetComponent<CustomCharText>().text));
        }
        int highscore = PlayerPrefs.GetInt("Highscore");
        transform.GetChild(0).GetComponent<CustomCharText>().text = $"{highscore}";
        transform.GetChild(1).GetComponent<CustomCharText>().text = "10";
        // Single needs exactly one sprite with each rank name, or it throws.
        Sprite[] allSprites = Resources.LoadAll<Sprite>("Sprites/assets");
        if (highscore < 10) {
            transform.GetChild(1).GetComponent<CustomCharText>().text = "10";
        }
        // e.g. a best of 45 falls in the 30 to 49 band and shows 50 as the next target with
        // Rank_1; below 10, the rank sprite is left unchanged.
        if (highscore >= 10 && highscore < 30){
            transform.GetChild(1).GetComponent<CustomCharText>().text = "30";
            transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = allSprites.Single(sprite => sprite.name == "Rank_0");
        }
        if (highscore >= 30 && highscore < 50){
            transform.GetChild(1).GetComponent<CustomCharText>().text = "50";
            transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = allSprites.Single(sprite => sprite.name == "Rank_1");
        }
        if (highscore >= 50 && highscore < 80){
            transform.GetChild(1).GetComponent<CustomCharText>().text = "80";
            transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = allSprites.Single(sprite => sprite.name == "Rank_2");
        }
        if (highscore >= 80 && highscore < 120){
            transform.GetChild(1).GetComponent<CustomCharText>().text = "120";
            transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = allSprites.Single(sprite => sprite.name == "Rank_3");
        }
        if (highscore >= 120 && highscore < 200){
            transform.GetChild(1).GetComponent<CustomCharText>().text = "200";
            transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = allSprites.Single(sprite => sprite.name == "Rank_4");
        }
        if (highscore >= 200) {
            transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = allSprites.Single(sprite => sprite.name == "Rank_5");
        }
    }
}
