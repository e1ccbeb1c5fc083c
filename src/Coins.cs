/*
 * Shows the user's money in a UI text and refreshes it twice a second, since nothing here is told
 * when the value changes. OnShop starts a two-second change to the "Shop" scene. ToSeparatedNumber
 * is a static helper that groups the digits of a number string.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour {
    public Text text;

    void Start() {
        FreashCoins();
        // The method is looked up by its name string, so renaming FreashCoins breaks the refresh
        // without a compile error.
        InvokeRepeating("FreashCoins", 0.01f, 0.5f);
    }
    void FreashCoins() {
        text.text = string.Empty + Main.Sington().GetUserData().money;
    }
    public void OnShop() {
        ChangeScene.StartChange("Shop", 2f);
    }

    public static string ToSeparatedNumber(string targetString, int targetSeparatedCount = 3, string targetSeparatedString = ",") {
        
        string convertTargetString = targetString;
        int separatedCount = 0;
        int lastIndex = targetString.LastIndexOf(".");
        
        if (lastIndex == -1)
            lastIndex = targetString.Length;

        // Walks the integer digits from right to left and inserts at i, left of the digits already
        // counted, so their indices stay valid. For "1234567.89", it inserts at i=4 and then i=1,
        // giving "1,234,567.89". The check i != 0 stops a separator from being placed in front of
        // the first digit.
        for (int i = lastIndex - 1; i >= 0; i--) {
            separatedCount++;

            if (separatedCount % targetSeparatedCount == 0 && separatedCount != 0) {
                if (i != 0) {
                    convertTargetString = convertTargetString.Insert(i, targetSeparatedString);
                }
            }
        }
        return convertTargetString;
    }
}
