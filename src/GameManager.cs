using UnityEngine;

public class GameManager : MonoBehaviour
{
    static GameManager instance;
    public static GameManager Instance => instance ?
        instance : instance = FindObjectOfType<GameManager>();

    [SerializeField] public Transform ui;
    [SerializeField] public float bannerHeight;

    Vector3 uiRest;

    void Start()
    {
        uiRest = ui.position;
    }

    /// <summary>
    /// Raises the UI above the bottom banner while ads are on. It reads RemoveAds, not the banner,
    /// because DestroyBanner calls it before the banner is hidden.
    /// </summary>
    public void MoveUI()
    {
        ui.position = AdManager.Instance.RemoveAds ? uiRest : uiRest + Vector3.up * bannerHeight;
    }
}
