/*
 * Reaches the one Stats component through a cached lookup and keeps the high score in PlayerPrefs
 * under "HighScore".
 */
using UnityEngine;

public class Stats : MonoBehaviour
{
    static Stats instance;
    public static Stats Instance => instance ?
        instance : instance = FindObjectOfType<Stats>();

    public int HighScore
    {
        get => PlayerPrefs.GetInt("HighScore");
        set => PlayerPrefs.SetInt("HighScore", value);
    }
}
