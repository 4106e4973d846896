/*
 * Keeps the coin balance in PlayerPrefs and mirrors it in a label. InitSoomla grants the starting
 * amount once, using a marker key. SoomlaManager tracks the total and, separately, the share that
 * came free.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitSoomla : MonoBehaviour
{
    public static bool initialized = false;
    void Start()
    {
        if (!PlayerPrefs.HasKey("firstMoney"))
        {
            // ChangeBalance sets rather than adds, so the first-run balance becomes exactly
            // FIRST_MONEY.
            SoomlaManager.ChangeBalance(PlayerInfo.Shop.FIRST_MONEY);
            PlayerPrefs.SetInt("firstMoney", 1);
        }
    }
}

public class SoomlaManager : MonoBehaviour
{
    private static SoomlaManager inst;
    public Text test;

    public static void ChangeBalance(int bal)
    {
        balance = bal;
        // Without a live instance only the stored value changes, and the label catches up in
        // Awake.
        if (inst != null)
        {
            inst.test.text = bal.ToString();
        }
    }

    public static void AddMoney(int money)
    {
        ChangeBalance(balance + money);
    }

    public static void AddFreeMoney(int money)
    {
        AddMoney(money);
        // Free coins go into both the total and the free tally, which balanceWithoutFree
        // subtracts.
        PlayerPrefs.SetInt("freeMoneyBalance", PlayerPrefs.GetInt("freeMoneyBalance") + money);
    }

    public static int balance
    {
        private set
        {
            PlayerPrefs.SetInt("moneyBalance", value);
        }
        get
        {
            // A missing key reads as 0, so a fresh install starts with 0 until InitSoomla runs.
            return PlayerPrefs.GetInt("moneyBalance");
        }
    }

    public static int balanceWithoutFree
    {
        get
        {
            // Example: a total of 100 with 30 received free gives 70.
            return PlayerPrefs.GetInt("moneyBalance") - PlayerPrefs.GetInt("freeMoneyBalance");
        }
    }

    void Awake()
    {
        inst = this;
        test.text = balance.ToString();
    }
}
