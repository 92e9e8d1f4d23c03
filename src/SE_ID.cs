/// <summary>
/// Sound effect numbers for Manager_Sounds.PlaySE(int).
/// </summary>
public enum SE_ID
{
    CLOCK_TIC = 0 //針を動かした時のカチッ
}
