/// <summary>
/// Values shared between scenes: the computer's regime ("easy", "normal" or "hard") and the names of
/// the two players of a network game.
/// </summary>
public class GlobalV
{
    public string regime = "easy";
    public string player1;
    public string player2;

    private static GlobalV _instanse;
    public static GlobalV instanse
    {
        get
        {
            if (_instanse == null)
            {
                _instanse = new GlobalV();
            }
            return _instanse;
        }
    }
}
