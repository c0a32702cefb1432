/*
 * Holds game, realm and character parameters, a security key and two flags, and passes them all to
 * a static StartWebView method on an Android Java class to start a payment transaction. Start must
 * run first, because it creates the Java class handle that MakeTransaction calls into; the setter
 * methods only update fields that are read when a transaction is made.
 */
using UnityEngine;

public class MyCard_SDK_Plugin : MonoBehaviour
{

    AndroidJavaClass MyCardSDKClass;

    //----- Game Pamameter ----
    public string Game_ID = "";

    public string Realm_ID = "";
    public string Realm_Name = "";
    public string Character_ID = "";
    public string Character_Name = "";

    public string CompanySecurityKey = "";

    public bool showDebugger = true;
    public bool isTestServer = true;

    string send_showDebugger = "";
    string send_isTestServer = "";

    void Update()
    {
    }

    void Start()
    {
        Debug.Log("MyCardSDKClass start");

        MyCardSDKClass = new AndroidJavaClass("tw.com.mycard.mycardsdk_unity.MainActivity");
    }

    public void ChangeCharacter(string New_Character_ID, string New_Character_Name)
    {
        Character_ID = New_Character_ID;
        Character_Name = New_Character_Name;
    }

    public void ChangeRealm(string New_Realm_ID, string New_Realm_Name)
    {
        Realm_ID = New_Realm_ID;
        Realm_Name = New_Realm_Name;
    }

    public void SetGameIDwithSecurityKey(string New_Game_ID, string New_SecurityKey)
    {
        Game_ID = New_Game_ID;
        CompanySecurityKey = New_SecurityKey;
    }

    public void SetTestServer(bool isTest)
    {
        isTestServer = isTest;
    }

    public void MakeTransaction(string CP_TXid, string NTD, string Product_Desc)
    {
        // The short overload fixes the billing mode to "1" and reuses the stored character ID and
        // name.
        MakeTransaction(CP_TXid, NTD, Product_Desc, "1", Character_ID, Character_Name);
    }

    public void MakeTransaction(string CP_TXid, string NTD, string Product_Desc, string BillingMode, string _Character_ID, string _Character_Name)
    {
        // The passed character values overwrite the stored fields, so later short-overload calls
        // use them too.
        Character_ID = _Character_ID;
        Character_Name = _Character_Name;

        // Both flags become the strings "true" or "false" because every StartWebView argument here
        // is passed as a string.
        if (showDebugger)
        {
            send_showDebugger = "true";
        }
        else
        {
            send_showDebugger = "false";
        }

        if (isTestServer)
        {
            send_isTestServer = "true";
        }
        else
        {
            send_isTestServer = "false";
        }

        //CP_TXid 不可重複
        Debug.Log("Game_ID:" + Game_ID);
        MyCardSDKClass.CallStatic("StartWebView", CP_TXid, Product_Desc, NTD, Game_ID, Realm_ID, Realm_Name, Character_ID,
                            Character_Name, BillingMode, CompanySecurityKey, send_showDebugger, send_isTestServer);

    }
}
