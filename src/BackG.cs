/*
 * Publishes itself as a static instance on Awake so other scripts can switch the assigned
 * background object on or off through ShowBG.
 */
using UnityEngine;

public class BackG : MonoBehaviour
{

    public static BackG bgScrpit;

    public Transform bgObj;

    private void Awake()
    {
        bgScrpit = this;
    }

    public void ShowBG(bool bShow)
    {
        if (bShow)
        {
            bgObj.gameObject.SetActive(true);
            return;
        }
        bgObj.gameObject.SetActive(false);
    }
}
