/*
 * Plays one online game between the program, logged in as Alice, and a second SmartFox client
 * acting as Bob, both connected to a GameServer started in the test on the port it reports. Moves
 * travel as four-digit public messages, from row and column to row and column, and WaitFor polls
 * frame by frame while pumping Bob's events.
 */
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;
using UnityEngine;
using Xunit;

public class MultiplayerTests : Play
{
    [Fact]
    public void TwoPlayersMeetInTheLobbyAndEachMoveReachesTheOtherBoard()
    {
        GameServer server = new GameServer(0);
        server.Start();
        Scenes.Register("localhost", server.Port);
        BaseProfile.instance.login = "Alice";
        Played();
        Open("Menu");
        Do("press Multi");
        WaitFor(() => Engine.sceneName == "Lobby" && SmartFoxConnection.Connection?.LastJoinedRoom != null);

        // The opponent, on a client of its own, joins the room that the game made.
        SmartFox bob = new SmartFox();
        List<string> received = new List<string>();
        bob.AddEventListener(SFSEvent.LOGIN, e => bob.Send(new QuickJoinOrCreateRoomRequest(null, new List<string> { "games" }, new RoomSettings("Bob"))));
        bob.AddEventListener(SFSEvent.PUBLIC_MESSAGE, e => received.Add(((User)e.Params["sender"]).Name + " " + e.Params["message"]));
        // Bob's steps are chained on events: connecting logs him in, and logging in quick-joins or
        // creates a room in the games group.
        bob.AddEventListener(SFSEvent.CONNECTION, e => bob.Send(new LoginRequest("Bob0123456789")));
        bob.Connect("localhost", server.Port);
        WaitFor(() =>
        {
            bob.ProcessEvents();
            return Engine.sceneName == "Game" && bob.LastJoinedRoom != null;
        });
        Do("wait 0.5");
        // Alice's game made the room, so she is whoami 1 and plays the vampire; Bob's login
        // carries a suffix that the board leaves off.
        Assert.Equal(1, Main.whoami);
        Assert.Equal("Alice", Text("VampireName"));
        Assert.Equal("Bob", Text("WolfName"));
        // Online, Replay is hidden, the pause reads Settings, and losing focus opens no pause.
        Assert.False(Game.instance.GetComponent<MyGame>().ReplayButton.gameObject.activeSelf);
        Assert.Equal("Settings", Text("PauseText"));
        Do("focus off");
        Assert.False(Game.instance.pausePopup.isShowing);

        // The wolf moves first.
        Do("tap 7 0");
        // Tapping Alice's vampire on 7,0 moves nothing while it is the wolf's turn.
        Assert.Equal(0, Board.tab.row[6, 1]);
        // Bob's 0011 copies his wolf from 0,0 to 1,1 on Alice's board.
        bob.Send(new PublicMessageRequest("0011"));
        WaitFor(() => Board.tab.row[1, 1] == 1);
        Do("wait 2");
        Do("tap 7 0");
        Do("tap 6 1");
        WaitFor(() =>
        {
            bob.ProcessEvents();
            // Alice's reply reaches Bob with her login plus uniqueID as sender and 7061, her step
            // from 7,0 to 6,1.
            return received.Contains("Alice" + BaseProfile.instance.uniqueID + " 7061");
        });

        // The game ends; the finish popup keeps Replay hidden.
        Board.FinGame();
        Do("wait 3.5");
        Assert.True(Game.instance.finishPopup.isShowing);
        Assert.False(Shown("Replay"));

        // Leaving for the menu shuts the server connection.
        Main.LoadSceneS("Menu", false);
        Do("wait 0");
        Assert.False(SmartFoxConnection.IsInitialized);
        bob.Disconnect();
    }
}
