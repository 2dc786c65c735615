/*
 * Publishes a static instance and hides the shared cover object in Awake, so every panel starts
 * uncovered and later switches it through ShowCover.
 */
using UnityEngine;

public class Cover : MonoBehaviour
{

    public static Cover coverScript;

    public Transform coverObj;

    void Awake()
    {
        coverScript = this;
        ShowCover(false);
    }

    public void ShowCover(bool bShow)
    {
        if (bShow)
        {
            coverObj.gameObject.SetActive(true);
            return;
        }
        coverObj.gameObject.SetActive(false);
    }

    void Start()
    {
    }
}
