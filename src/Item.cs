/*
 * Keeps each item's unlock and try flags in PlayerPrefs under keys built from "Ship" or "Try" plus
 * its id, and animates the object it sits on. Awake records two scales. TogglePop eases the object
 * toward one of them. OnUnlock spins it for about two seconds.
 */
using System.Collections;
using UnityEngine;

public class Item : MonoBehaviour
{
    [SerializeField] public int id;
    [SerializeField] public int coinsRequired;
    [SerializeField] public bool canBeTried;
    [SerializeField] public string itemName;

    /// <summary>
    /// Index 0 is the starting localScale and index 1 is 2.5 times it. Both are filled in Awake,
    /// and any index other than 0 or 1 throws.
    /// </summary>
    Vector3[] scales = new Vector3[2];

    public string Name { get { return itemName; } }

    public bool Unlocked {
        get
        {
            // A missing key reads as 0, so an item counts as unlocked only when it was saved as 1
            // or costs nothing.
            return PlayerPrefs.GetInt("Ship" + id) == 1 || coinsRequired == 0;
        }
        set
        {
            PlayerPrefs.SetInt("Ship" + id, System.Convert.ToInt32(value));
            // Setting true also zeroes the price in memory, while setting false leaves
            // coinsRequired unchanged.
            if (value) coinsRequired = 0;
        }
    }


    public bool TryNotPossible
    {
        get
        {
            return PlayerPrefs.GetInt("Try" + id) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("Try" + id, System.Convert.ToInt32(value));
        }
    }

    void Awake()
    {
        scales[0] = transform.localScale;
        scales[1] = transform.localScale * 2.5f;
    }

    public void TogglePop(int index)
    {
        // This also stops a running unlock spin.
        StopAllCoroutines();
        StartCoroutine(PopOverTime(index));
    }

    public void OnUnlock()
    {
        StartCoroutine(UnlockOverTime());
    }

    IEnumerator UnlockOverTime()
    {
        var limit = 2f;
        var elapsed = 0f;
        var targetAngle = 0f;

        while (elapsed <= limit)
        {
            print("Unlocking");
            elapsed += Time.deltaTime;
            // The angle is lerped from its own last value and added to the rotation every frame,
            // so the per-frame turn keeps growing toward 360 degrees.
            targetAngle = Mathf.Lerp(targetAngle, 360, (elapsed / limit));
            transform.rotation *= Quaternion.Euler(Vector3.up* targetAngle);
            yield return null;
        }
    }

    IEnumerator PopOverTime(int index)
    {
        var limit = 1f;
        var elapsed = 0f;
        Vector3 targetScale = scales[index];

        while (elapsed < limit)
        {
            elapsed += Time.deltaTime;
            // The lerp starts from the current scale, so the motion eases in, and it lands on the
            // target once elapsed reaches the limit.
            transform.localScale = Vector3.Lerp(transform.localScale, targetScale, (elapsed / limit));
            yield return null;
        }
    }
}
