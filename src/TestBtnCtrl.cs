/*
 * A button that hides itself on Awake and, when clicked, adds MAX_COIN coins.
 */
using UnityEngine;

public class TestBtnCtrl : MonoBehaviour
{
    private void Awake()
    {
        gameObject.SetActive(false);   //还是默认不显示
    }

    public void onTestBtnClk()
    {
        GameData.AddCoin(GameData.MAX_COIN);
    }
}
