/*
 * Runs one match on an 8 by 8 board of wolves and vampires. Start lays out cell centres between
 * four corner objects, spawns hidden move markers and the four opening pieces, and picks sides.
 * Clicks arrive in MovesSelect, which highlights targets and passes a legal move to BoardMove; the
 * computer and the network send moves as four-digit strings. tab.row holds what is on each cell (0
 * empty, 1 wolf, 2 vampire) and must stay in step with the characters array of sprites. After each
 * move, a delayed NoM or NoM2 settles whose turn it is, and CompM refreshes scores and re-enables
 * input.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SetBoard : MonoBehaviour {
	
	//sound
	public NTSound new_vamp;
	public NTSound new_wolf;
	public NTSound take_vamp;
	public NTSound take_wolf;
	public NTSound vamp_step;
	public NTSound wolf_step;
	
	public GameObject movetext_you;
	public GameObject movetext_opp;
	//текстовые объекты
	public Text   WolfName;
	public Text   VampireName;
	public Text   WolfPoints;
	public Text   VampirePoints;
	public Text	  WolfName_end;
	public Text   VampireName_end;
	public Text   WolfPoints_end;
	public Text   VampirePoints_end;
	public GameObject up_corner;
	public GameObject down_corner;
	public GameObject right_corner;
	public GameObject left_corner;
	
	//мультиплеер
	public SmartFoxGame sf;
	//доска центров клеток
	public GameObject[,] centers;
	//доска фигурок
	public GameObject[,] characters;
	public GameObject[,] Hodes1;
	public GameObject[,] Hodes2;
	
	private Transform tr1;
	private Transform tr2;
	private Vector2 vec1;
	private Vector2 vec2;
	
	//объекты
	public GameObject Cen;
	public GameObject WerWolf;
	public GameObject	Vampire;
	public GameObject Hod1;
	public GameObject Hod2;
	//таблица, в ней хранться информация
	//где какие фигурки расположены
	public Table tab;
	/// <summary>
	/// Set while one of your pieces is picked; selectedI and selectedJ then hold its cell.
	/// </summary>
	bool persselected;
	int selectedI;
	int selectedJ;
	bool ComputerMoved;
	/// <summary>
	/// Counts every move made through BoardMove by either side; MakeCompMove reads it for the
	/// normal level.
	/// </summary>
	int numb_moves;
	
	bool YourSideIsWolf;
	/// <summary>
	/// True when the wolf side is to move; together with YourSideIsWolf it decides isYourMove.
	/// </summary>
	bool WolfMove;
	/// <summary>
	/// Cleared by BoardMove and set again only by CompM, so clicks are ignored while a move plays
	/// out.
	/// </summary>
	bool control_enabled=true;
	
	
	//проверить, чей сейча ход
	bool isYourMove()
	{
		if(YourSideIsWolf)
		{
			return WolfMove;
		}else
		{
			return !WolfMove;
		}
	}
	bool YouHaveNoMoves()
	{
		// Side codes match tab.row: 1 is wolf and 2 is vampire, so 3-t is always the other side.
		int t=2;
		if(YourSideIsWolf)
		{
			t=1;
		}
		return (tab.NoMoves(t));
	}
	bool OppHasNoMoves()
	{
		int t=2;
		if(YourSideIsWolf)
		{
			t=1;
		}
		return (tab.NoMoves(3-t));
	}
	
	//убрать все ходы с доски
	public void ClearMoves() 
	{
		
		// Hides every marker by making it transparent; the markers stay in place for reuse.
		for(int i=0;i<8;i++)
		{
			for(int j=0;j<8;j++)
			{
				Hodes1[j,i].GetComponent<SpriteRenderer>().color = Color.clear;
				Hodes2[j,i].GetComponent<SpriteRenderer>().color = Color.clear;
			}
		}	
	}	
	
	//при нажатии на персонажа
	public void MovesSelect(int i,int j)
	{
		// Acts as a three-step click handler in one call: select your own piece, drop the
		// selection when another occupied cell is clicked, or move to an empty cell. Clicking a
		// different piece while one is selected only deselects, so another click is needed to
		// select the new one.
		if(control_enabled&&isYourMove())
		{
			if(!YouHaveNoMoves())
			{
				int my;
				if(YourSideIsWolf)
				{
					my=1;
				}else
				{
					my=2;
				}
				if(!persselected)
				{
					if(tab.row[i,j]==my)
					{
						// Hodes1 lights cells where tab.isNeibour holds and Hodes2 cells where
						// tab.isNeibour2 holds; only empty cells are lit.
						for(int y=0;y<8;y++)
						{
							for(int x=0;x<8;x++)
							{
								if(tab.isNeibour(i,j,y,x))
								{
									if(tab.row[y,x]==0)
									{
										Hodes1[y,x].GetComponent<SpriteRenderer>().color = Color.white;
									}
								}
								if(tab.isNeibour2(i,j,y,x))
								{
									if(tab.row[y,x]==0)
									{
										Hodes2[y,x].GetComponent<SpriteRenderer>().color = Color.white;
									}
								}
							}//x
						}//y
						characters[i,j].GetComponent<StandOnBoard>().CharacterSelected=true;
						if(tab.row[i,j]==1)
						{
							take_wolf.PlayOneShot();
						}else
						{
							take_vamp.PlayOneShot();
						}
						persselected=true;
						selectedI=i;
						selectedJ=j;
					}
				}//if !persselected
				if(persselected)
				{
					if(selectedI!=i||selectedJ!=j)
					{
						if(tab.row[i,j]!=0)
						{
							persselected=false;
							ClearMoves();
							characters[selectedI,selectedJ].GetComponent<StandOnBoard>().CharacterSelected=false;
						}
					}
				}//if persselected
				// An illegal empty target keeps the selection and its markers.
				if(persselected&&tab.row[i,j]==0)
				{				
					if(tab.isMoveLegal(selectedI,selectedJ,i,j))
					{
						characters[selectedI,selectedJ].GetComponent<StandOnBoard>().CharacterSelected=false;
						BoardMove(selectedI,selectedJ,i,j);
						persselected=false;
						ClearMoves();
					}
				}//if selected
			}
		}
	}
	
	//создаем ходы
	public void CreateHod1 (int i, int j)
	{
		GameObject h1;
		h1=(GameObject)Instantiate(Hod1,centers[i,j].transform.position,Quaternion.identity);
		h1.transform.parent=gameObject.transform;
		// Only Hod1 markers get this board and their cell through hod_click; CreateHod2 sets no
		// such fields.
		h1.GetComponent<hod_click>().sb=this;
		h1.GetComponent<hod_click>().i=i;
		h1.GetComponent<hod_click>().j=j;
		Hodes1[i,j]=h1;
	}
	public void CreateHod2 (int i, int j)
	{
		
		GameObject h2;
		h2=(GameObject)Instantiate(Hod2,centers[i,j].transform.position,Quaternion.identity);
		h2.transform.parent=gameObject.transform;
		Hodes2[i,j]=h2;
	}
	
	//создать в этой точке оборотня
	public void MakeWolf(int i,int j,float del)
	{
		GameObject h;
		h=(GameObject)Instantiate(WerWolf, centers[i,j].transform.position,Quaternion.identity);
		h.transform.parent=gameObject.transform;
		
		
		// Draw order falls with j and rises with i: order = 8j + 8 - i, so sortingOrder = 57 - 8j
		// + i, from 1 at (0,7) to 64 at (7,0); (0,0) gets 57.
		int order = j*8 + (8-i);
		h.GetComponent<SpriteRenderer>().sortingOrder = 64 - order + 1;
		
		// The piece fades in after del seconds, but the spawn sound below plays at once. Any value
		// already in tab.row for this cell is overwritten.
		h.GetComponent<appear>().Apear_delay(del);
		h.GetComponent<hod_click>().sb=this;
		h.GetComponent<hod_click>().i=i;
		h.GetComponent<hod_click>().j=j;
		characters[i,j]=h;
		tab.row[i,j]=1;
		//play
		new_wolf.PlayOneShot();
	}
	
	
	
	//создать в этой точке вампира
	public void MakeVampire(int i,int j,float del)
	{
		GameObject v;
		v=(GameObject)Instantiate(Vampire, centers[i,j].transform.position,Quaternion.identity);
		v.transform.parent=gameObject.transform;
		
		// Same draw-order formula as MakeWolf, so pieces of both sides layer the same way.
		int order = j*8 + (8-i);
		v.GetComponent<SpriteRenderer>().sortingOrder = 64 - order + 1;
		
		v.GetComponent<appear>().Apear_delay(del);
		v.GetComponent<hod_click>().sb=this;
		v.GetComponent<hod_click>().i=i;
		v.GetComponent<hod_click>().j=j;
		characters[i,j]=v;
		tab.row[i,j]=2;
		//play
		new_vamp.PlayOneShot();
	}
	
	/// <summary>
	/// Removes a piece at once and without sound; an empty cell is left untouched.
	/// </summary>
	public void DeleteChar(int i,int j)
	{
		if(characters[i,j]!=null)
		{
			characters[i,j].GetComponent<disappear>().DisApearCharacter();
			characters[i,j]=null;
			tab.row[i,j]=0;
		}
		
	}
	
	/// <summary>
	/// Delayed removal used for converted pieces; the step sound is chosen from tab.row before the
	/// cell is cleared, so it matches the removed side.
	/// </summary>
	public void DeleteCharDel(int i,int j,float del)
	{
		if(characters[i,j]!=null)
		{
			characters[i,j].GetComponent<disappear>().Apear_delay(del);
			if(tab.row[i,j]==1)
			{
				wolf_step.PlayOneShot();
			}else{
				vamp_step.PlayOneShot();
			}
			
			characters[i,j]=null;
			tab.row[i,j]=0;
		}
		
	}
	
	//ход компьютера
	public void CompM()
	{
		// Schedules the computer only in single player, on its turn and while both sides still
		// have pieces; the 0.6 s delay comes after the 1.6 s wait set in BoardMove.
		if(!isYourMove()&&!Main.isMultiplayer)
		{
			if(tab.NumberOfSide(1,tab.row)!=0 && tab.NumberOfSide(2,tab.row)!=0)
			{
				Invoke("MakeCompMove",0.6f);
			}
		}
		WolfPoints.text=tab.NumberOfSide(1,tab.row).ToString();
		VampirePoints.text=tab.NumberOfSide(2,tab.row).ToString();
		
		WolfPoints_end.text=tab.NumberOfSide(1,tab.row).ToString();
		VampirePoints_end.text=tab.NumberOfSide(2,tab.row).ToString();		
		if(isYourMove())
		{
			movetext_you.SetActive(true);
			movetext_opp.SetActive(false);
		}else{
			movetext_you.SetActive(false);
			movetext_opp.SetActive(true);
		}
		
		// The only place that re-enables input after BoardMove disabled it.
		control_enabled=true;
	}
	/// <summary>
	/// Called 1.6 s after a move that handed the turn to the opponent: if the opponent cannot move,
	/// the turn comes back to you, then CompM refreshes the screen.
	/// </summary>
	public void NoM()
	{
		int t=2;
		if(YourSideIsWolf)
		{
			t=1;
		}
		if(tab.NoMoves(3-t))
		{
			WolfMove=!WolfMove;
		}
		CompM();
	}
	/// <summary>
	/// Mirror of NoM for a move that handed the turn to you: if you cannot move, the opponent moves
	/// again.
	/// </summary>
	public void NoM2()
	{
		int t=2;
		if(YourSideIsWolf)
		{
			t=1;
		}
		if(tab.NoMoves(t))
		{
			WolfMove=!WolfMove;
		}
		CompM();
	}
	public void BoardMove(int from_i,int from_j,int to_i,int to_j)
	{
		// Legality is checked again here, so moves from MakeCompMove are validated too.
		if(tab.isMoveLegal(from_i,from_j,to_i,to_j))
		{
			control_enabled=false;
			numb_moves++;
			if(Main.isMultiplayer)
			{
				// Coordinates are single digits 0 to 7, so a move from (0,0) to (1,1) is sent as
				// "0011" and can be split back one character per coordinate.
				sf.SendPublicMessage(from_i.ToString()+from_j.ToString()+to_i.ToString()+to_j.ToString());
			}
			
			WolfMove=!WolfMove;
			//delete from move
			//wolf or vampire
			int who=tab.row[from_i,from_j];
			
			// A move accepted by tab.isNeibour2 relocates the piece; otherwise the origin keeps
			// its piece and a new one appears at the target, so the side grows by one.
			if(tab.isNeibour2(from_i,from_j,to_i,to_j))
			{
				DeleteChar(from_i,from_j);
			}
			
			if(who==1)
			{
				MakeWolf(to_i,to_j,0.5f);
			}
			if(who==2)
			{
				MakeVampire(to_i,to_j,0.5f);
			}
			
			//change
			for(int i=0;i<8;i++)
			{
				for(int j=0;j<8;j++)
				{
					if(tab.isNeibour(i,j,to_i,to_j))
					{
						if(tab.row[i,j]==3-who)
						{
							//delete
							DeleteCharDel(i,j,1f);
							//and replace
							if(who==1)
							{
								MakeWolf(i,j,1.5f);
							}
							if(who==2)
							{
								MakeVampire(i,j,1.5f);
							}
						}
					}
				}
			}	
			
			//change current side
			if(!isYourMove())
			{
				Invoke("NoM",1.6f);
			}else{
				Invoke("NoM2",1.6f);				
			}
			
			//end of the game?
			if(YouHaveNoMoves ()&&OppHasNoMoves ()||(tab.NumberOfSide(who,tab.row)==0||tab.NumberOfSide(3-who,tab.row)==0)) 	
			{	
				FinGame();
			}
			
			
		}
	}
	
	public void FinGame()
	{
		
		// Despite their names, wolfp counts your side and vampp the opponent's. The result code is
		// 1 when you lead, 0 when you trail and 2 on a tie, each with a 3 s delay.
		int t=2;
		if(YourSideIsWolf)
		{
			t=1;
		}
		
		int wolfp=tab.NumberOfSide(t,tab.row);
		int vampp=tab.NumberOfSide(3-t,tab.row);
		
		if(wolfp>vampp)
		{
			
			Game.instance.InvokeFinish(3f,1,Main.isMultiplayer);
			
		}
		if(wolfp<vampp)
		{
			
			Game.instance.InvokeFinish(3f,0,Main.isMultiplayer);
			
		}
		if(wolfp==vampp)
		{
			
			Game.instance.InvokeFinish(3f,2,Main.isMultiplayer);
			
		}
		
		
		
		
	}
	
	//ход компьютера
	public void MakeCompMove()
	{
		int who;
		int t=2;
		if(YourSideIsWolf)
		{
			t=1;
		}
		// The computer plays the side you do not.
		who=3-t;
		
		string move=string.Empty;
		
		string regime=GlobalV.instanse.regime;
		
		if(regime=="easy")
		{
			move=tab.ReturnComputerMove_easy(who);
		}
		
		if(regime=="normal")
		{
			// On normal, the hard routine is used for the first 16 moves of the match, counting
			// both sides, and the normal one after that.
			if(numb_moves>16)
			{
				move=tab.ReturnComputerMove_normal(who);
			}else{
				
				move=tab.ReturnComputerMove_hard(who);
			}
		}
		
		if(regime=="hard")
		{
			move=tab.ReturnComputerMove_hard(who);
		}
		
		
		// "pass" comes only when neither side can move, after the game has ended.
		if(move=="pass")
		{
			return;
		}
		
		// The move string holds four single digits, as in the network message.
		int I1=System.Convert.ToInt32 (move[0].ToString());
		int J1=System.Convert.ToInt32 (move[1].ToString());
		int I2=System.Convert.ToInt32 (move[2].ToString());
		int J2=System.Convert.ToInt32 (move[3].ToString());
		BoardMove(I1,J1,I2,J2);
	}
	
	public void WNames()
	{		
		// Copies the in-game names onto the end-screen labels.
		WolfName_end.text=WolfName.text;
		VampireName_end.text=VampireName.text;
	}
	
	public void multiNames()
	{
		if (YourSideIsWolf)
		{
			WolfName.text=BaseProfile.instance.login;
			
			string name;
			// Drops the last 10 characters from the names of the first two room users and stores
			// the results as player1 and player2.
			name=SmartFoxConnection.Connection.LastJoinedRoom.UserList[0].Name;
			name=name.Remove(name.Length-10);
			GlobalV.instanse.player1=name;
			name=SmartFoxConnection.Connection.LastJoinedRoom.UserList[1].Name;
			name=name.Remove(name.Length-10);
			GlobalV.instanse.player2=name;
			
			// The opponent's label gets whichever stored name differs from your login; if both
			// differ, player2 is written last and is the one shown.
			if(BaseProfile.instance.login!=GlobalV.instanse.player1)
			{
				VampireName.text=GlobalV.instanse.player1;
			}
			if(BaseProfile.instance.login!=GlobalV.instanse.player2)
			{
				VampireName.text=GlobalV.instanse.player2;
			}
			
			
			
		}else{
			VampireName.text=BaseProfile.instance.login;
			
			string name;
			name=SmartFoxConnection.Connection.LastJoinedRoom.UserList[0].Name;
			name=name.Remove(name.Length-10);
			GlobalV.instanse.player1=name;
			name=SmartFoxConnection.Connection.LastJoinedRoom.UserList[1].Name;
			name=name.Remove(name.Length-10);
			GlobalV.instanse.player2=name;
			
			
			
			if(BaseProfile.instance.login!=GlobalV.instanse.player1)
			{
				WolfName.text=GlobalV.instanse.player1;
			}
			if(BaseProfile.instance.login!=GlobalV.instanse.player2)
			{
				WolfName.text=GlobalV.instanse.player2;
			}
		}
	}
	
	void Start()
	{
		control_enabled=true;
		numb_moves=0;
		
		ComputerMoved=false;
		if(!Main.isMultiplayer)
		{
			// Random.Range with ints excludes the upper bound, so sd is 0 or 1 and each side is
			// equally likely.
			int sd=UnityEngine.Random.Range(0,2);
			if(sd==0)
			{
				YourSideIsWolf=true;
			}else{
				YourSideIsWolf=false;
			}
		}else
		{
			//multip
			if(Main.whoami==1)
			{
				YourSideIsWolf=false;
			}else{
				YourSideIsWolf=true;
			}
		}
		// In single player the human always moves first, whatever side was drawn; online the wolf
		// starts.
		if(Main.isMultiplayer)
		{
			WolfMove=true;//first ход волка	
		}else{
			WolfMove=YourSideIsWolf;
		}
		
		
		
		if(!Main.isMultiplayer)
		{
			if(YourSideIsWolf)
			{	
				if(BaseProfile.instance.login!=string.Empty)
				{
					WolfName.text=BaseProfile.instance.login;
				}else{
					// Without a login, a Localize component with a key is added instead of plain
					// text.
					WolfName.gameObject.AddComponent<Localize>();
					WolfName.gameObject.GetComponent<Localize>().key="Player";
				}	
				if(!Main.isMultiplayer)
				{
					VampireName.gameObject.AddComponent<Localize>();
					VampireName.gameObject.GetComponent<Localize>().key="computer";
				}
			}else
			{				
				if(BaseProfile.instance.login!=string.Empty)
				{
					VampireName.text=BaseProfile.instance.login;
				}else
				{
					VampireName.gameObject.AddComponent<Localize>();
					VampireName.gameObject.GetComponent<Localize>().key="Player";
				}
				if(!Main.isMultiplayer)
				{ 
					WolfName.gameObject.AddComponent<Localize>();
					WolfName.gameObject.GetComponent<Localize>().key="computer";
				}
			}
		}
		persselected=false;
		tab=new Table();
		
		centers=new GameObject[8,8];
		characters=new GameObject[8,8];
		Hodes1=new GameObject[8,8];
		Hodes2=new GameObject[8,8];
		
		for (int i=0;i<8;i++)
		{
			for(int j=0;j<8;j++)
			{
				centers[i,j]=new GameObject();
				centers[i,j].transform.parent=Cen.transform;
				centers[i,j].name=i.ToString()+j.ToString();
				
				// Each centre is left_corner plus (j/8 + 1/16) of the left-to-up edge and (i/8 +
				// 1/16) of the left-to-down edge, so j runs along one edge and i along the other.
				// The 1/16 term places the point mid-cell: (0,0) sits at 1/16 of each edge and
				// (7,7) at 15/16.
				tr1=left_corner.transform;
				tr2=up_corner.transform;
				vec1=new Vector2((tr2.position-tr1.position).x,(tr2.position-tr1.position).y);
				tr2=down_corner.transform;
				vec2=new Vector2((tr2.position-tr1.position).x,(tr2.position-tr1.position).y);
				vec1=(j/8.0f)*vec1+0.0625f*vec1;
				vec2=(i/8.0f)*vec2+0.0625f*vec2;
				vec1=vec1+vec2;
				centers[i,j].transform.position=left_corner.transform.position+new Vector3(vec1.x,vec1.y,left_corner.transform.position.z);
			}
		}
		for(int y=0;y<8;y++)
		{
			for(int x=0;x<8;x++)
			{
				CreateHod1(y,x);
				CreateHod2(y,x);
			}
		}		
		// The opening pieces go in the corners: wolves on row 0, vampires on row 7.
		MakeWolf(0,0,0);
		MakeWolf(0,7,0);
		MakeVampire(7,0,0);
		MakeVampire(7,7,0);
		if(isYourMove())
		{
			movetext_you.SetActive(true);
			movetext_opp.SetActive(false);
		}else{
			movetext_you.SetActive(false);
			movetext_opp.SetActive(true);
		}
	}
	void Update()
	{
		
	}
}//class
