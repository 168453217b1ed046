/*
 * Holds static counters and flags that are shared for the whole process; nothing in this class
 * reads or changes them.
 */
using UnityEngine;

public class PayVersionController : MonoBehaviour
{
    public static int enterCounterForEvralixGift = 0;
    public static int enterGameModelUpdateBoxCount = 0;
    public static int enterModelBoxCount = 0;
    public static int enterDuplicateBoxCount = 0;
    public static bool firstEnterGame = true;
    public static bool isPopupNextLevelInfoBox = false;
}
