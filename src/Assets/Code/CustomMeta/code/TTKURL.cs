/// <summary>
/// Holds the server endpoint strings as static readonly fields; nothing here sends requests. Most
/// fields are full addresses built by concatenating a host field with a path, while the three TiRa
/// fields hold only a path. Those concatenations run in the static initializers in textual order,
/// so url_aws and url_appserver20 have to stay above the fields that use them; placed below, they
/// would still be null then and each result would be only the path. The cloud save, load and mail
/// fields are written out in full.
/// </summary>
public class TTKURL {
    static public readonly string url_aws = "https://appserver1.example";
    static public readonly string url_TiRaCurrentData = "/tower/var161/TiRaCurrentData.php";
    static public readonly string url_TiRaSendFl = "/tower/var161/TiRaSendFl.php";

    static public readonly string url_TiRaGetZyuni = "/tower/var161/TiRaGetZyuni.php";
    
    /// <summary>
    /// nidを取得
    /// </summary>
    static public readonly string url_GetNID = url_aws + "/tower/var176/GetNID.php";

    static public readonly string url_GetNIDCheck = url_aws + "/tower/var176/GetNIDCheck.php";

    static public readonly string url_NetDebugTest = url_aws + "/tower/var176/DebugTest.php";

    static public readonly string url_GetMID181 = url_aws + "/tower/var181/GetMID_WriteRead.php";

    static public readonly string url_GetBuyZyun181 = url_aws + "/tower/var181/BuyZyun_Write.php";
    static public readonly string url_GetPlayerData181AndPlayer181 = url_aws + "/tower/var181/PlayerDataAndPlayer_Write.php";
    static public readonly string url_GetPlayerData181 = url_aws + "/tower/var181/PlayerData_Write.php";
    static public readonly string url_GetPlayerData181AndPlayerItem181 = url_aws + "/tower/var181/PlayerDataAndPlayerItem_Write.php";

    /// <summary>
    /// クラウドにセーブする
    /// </summary>
    static public readonly string url_Save = "https://cloud.example/app_game/tower/var160/CloudSave.php";
    /// <summary>
    /// クラウドからロードする
    /// </summary>
    static public readonly string url_Load = "https://cloud.example/app_game/tower/var160/CloudLoad.php";
    
    static public readonly string url_GetKakinSerber181 = url_aws + "/tower/var181/GetCheckSereber_Read.php";
    static public readonly string url_buyand181 = url_aws + "/tower/var181/BuyCheckMID_and_Write.php";
    static public readonly string url_buyios181 = url_aws + "/tower/var181/BuyCheckMID_ios_Write.php";

    static public readonly string url_appserver20 = "https://appserver20.example";
    static public readonly string url_Info181 = url_appserver20 + "/app_game/tower/var181/Info.php";
    static public readonly string url_GetTimeAndVar181 = url_appserver20 + "/app_game/tower/var181/GetTimeAndVar.php";
    static public readonly string url_GetTime = url_appserver20 + "/app_game/common/GetTIME.php";
    static public readonly string url_SendMail = "https://cloud.example/app_game/tower/var160/sendMail.php";
}
