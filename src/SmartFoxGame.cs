using System;
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;

/// <summary>
/// The board's link to the game room: sends this player's moves and plays the opponent's.
/// </summary>
public class SmartFoxGame : MonoBehaviour
{
    public SetBoard sb;

    private SmartFox smartFox;

    /// <summary>
    /// Runs after SetBoard.Start, which picks the sides that multiNames reads.
    /// </summary>
    void Start()
    {
        if (!Main.isMultiplayer || !SmartFoxConnection.IsInitialized)
        {
            return;
        }
        smartFox = SmartFoxConnection.Connection;
        smartFox.AddEventListener(SFSEvent.PUBLIC_MESSAGE, OnPublicMessage);
        sb.multiNames();
    }

    void OnDestroy()
    {
        if (smartFox != null)
        {
            smartFox.RemoveEventListener(SFSEvent.PUBLIC_MESSAGE, OnPublicMessage);
        }
    }

    public void SendPublicMessage(string text)
    {
        smartFox.Send(new PublicMessageRequest(text));
    }

    /// <summary>
    /// The server passes every message to the whole room; this player's own moves are already on the
    /// board.
    /// </summary>
    void OnPublicMessage(BaseEvent e)
    {
        User sender = (User)e.Params["sender"];
        if (sender.IsItMe)
        {
            return;
        }
        string move = (string)e.Params["message"];
        sb.BoardMove(Convert.ToInt32(move[0].ToString()), Convert.ToInt32(move[1].ToString()),
            Convert.ToInt32(move[2].ToString()), Convert.ToInt32(move[3].ToString()));
    }
}
