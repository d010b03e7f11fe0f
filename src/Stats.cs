using UnityEngine;

public class Stats : MonoBehaviour
{
    static Stats instance;
    public static Stats Instance => instance ?
        instance : instance = FindObjectOfType<Stats>();

    public int HighScore => PlayerPrefs.GetInt("HighScore");
}
