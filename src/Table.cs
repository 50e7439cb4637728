/*
 * Models an 8x8 board game and picks computer moves for it. Each cell holds 0 for empty, or 1 or 2
 * for the two sides. A move takes a piece to an empty cell at most two steps away in any
 * direction: one step copies the piece, two steps moves it, and either way every occupied cell
 * touching the destination takes the mover's value. The live board is row, while scoring works on
 * copies made by MoveResult and leaves row as it is. Easy, normal and hard levels differ only in
 * the score used to rank the moves from FindAllMoves.
 */
using UnityEngine;
using System.Collections.Generic;

public class Table {

	public Table () {
		row = new int[8, 8];
		for (int i=0; i<8; i++)
			for (int j=0; j<8; j++)
				row [i, j] = 0;
	}

	/// <summary>
	/// Cells are indexed [i, j] with both in 0 to 7; the code treats 0 as empty and 1 and 2 as the
	/// sides, which refl swaps.
	/// </summary>
	public int[,] row {
		get;
		set;
	}

	/// <summary>
	/// Reads a move written as four single digits from_i, from_j, to_i, to_j, the same form the
	/// ReturnComputerMove methods produce; "3425" moves from (3,4) to (2,5). A non-digit char makes
	/// Convert.ToInt32 throw FormatException, and a string under four chars throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void MakeMove (string str) {
		int first_i = System.Convert.ToInt32 (str [0].ToString ());
		int first_j = System.Convert.ToInt32 (str [1].ToString ());
		int second_i = System.Convert.ToInt32 (str [2].ToString ());
		int second_j = System.Convert.ToInt32 (str [3].ToString ());
		_move (first_i, first_j, second_i, second_j);
	}

	/// <summary>
	/// True when the cells are one king step apart: each coordinate differs by at most one, but
	/// they are not the same cell. (3,3) and (4,2) pass; (3,3) paired with itself does not.
	/// </summary>
	public bool isNeibour (int first_i, int first_j, int second_i, int second_j) {
		bool condition1 = ((first_i == second_i + 1) || (second_i == first_i + 1) || (second_i == first_i));
		bool condition2 = ((first_j == second_j + 1) || (second_j == first_j + 1) || (second_j == first_j));
		bool nepodvizno = ((first_i == second_i) && (first_j == second_j));
		return ((!nepodvizno) && (condition1) && (condition2));
	}

	/// <summary>
	/// True when the larger coordinate difference is exactly two: both differences are at most two,
	/// the cells differ, and they are not adjacent. (3,3) to (5,4) passes, while (3,3) to (4,4)
	/// fails as adjacent. Because it excludes isNeibour, at most one of the two holds for any pair,
	/// so _move does either the copy or the jump, never both.
	/// </summary>
	public bool isNeibour2 (int first_i, int first_j, int second_i, int second_j) {
		bool condition1 = ((first_i == second_i + 1) || (second_i == first_i + 1) || (first_i == second_i + 2) || (second_i == first_i + 2) || (second_i == first_i));
		bool condition2 = ((first_j == second_j + 1) || (second_j == first_j + 1) || (first_j == second_j + 2) || (second_j == first_j + 2) || (second_j == first_j));
		bool nepodvizno = ((first_i == second_i) && (first_j == second_j));
		return ((!nepodvizno) && (condition1) && (condition2) && (!isNeibour(first_i, first_j, second_i, second_j)));
	}

	/// <summary>
	/// Gives cell (i, j) the destination's value when it is on the board, occupied and adjacent.
	/// The bounds test comes first, so a destination on the edge can pass neighbours outside the
	/// array without indexing them.
	/// </summary>
	private void ChangeFlag (int to_flag_i, int to_flag_j, int i, int j) {
		if (((i > -1) && (i < 8)) && ((j > -1) && (j < 8)) && (row [i, j] != 0) && (isNeibour (to_flag_i, to_flag_j, i, j))) {
			row [i, j] = row [to_flag_i, to_flag_j];
		}
	}

	/// <summary>
	/// Same conversion as ChangeFlag, but applied to the given array instead of row.
	/// </summary>
	private void ChangeFlag_custom (int to_flag_i, int to_flag_j, int i, int j, int[,] pos) {
		if (((i > -1) && (i < 8)) && ((j > -1) && (j < 8)) && (pos [i, j] != 0) && (isNeibour (to_flag_i, to_flag_j, i, j))) {
			pos [i, j] = pos [to_flag_i, to_flag_j];
		}
	}

	/// <summary>
	/// Runs ChangeFlag_custom over the destination's neighbourhood, so every occupied cell touching
	/// it ends up with the mover's value.
	/// </summary>
	private void ChangeAllFlags_custom (int to_i, int to_j, int[,] pos) {
		ChangeFlag_custom(to_i, to_j, to_i - 1, to_j, pos);
		ChangeFlag_custom(to_i, to_j, to_i - 1, to_j - 1, pos);
		ChangeFlag_custom(to_i, to_j, to_i - 1, to_j + 1, pos);
		ChangeFlag_custom(to_i, to_j, to_i, to_j - 1, pos);
		ChangeFlag_custom(to_i, to_j, to_i, to_j + 1, pos);
		ChangeFlag_custom(to_i, to_j, to_i, to_j, pos);
		ChangeFlag_custom(to_i, to_j, to_i + 1, to_j - 1, pos);
		ChangeFlag_custom(to_i, to_j, to_i + 1, to_j + 1, pos);
		ChangeFlag_custom(to_i, to_j, to_i + 1, to_j, pos);

	}

	/// <summary>
	/// Runs ChangeFlag over the destination's neighbourhood on row.
	/// </summary>
	private void ChangeAllFlags (int to_i, int to_j) {
		ChangeFlag(to_i, to_j, to_i - 1, to_j);
		ChangeFlag(to_i, to_j, to_i - 1, to_j - 1);
		ChangeFlag(to_i, to_j, to_i - 1, to_j + 1);
		ChangeFlag(to_i, to_j, to_i, to_j - 1);
		ChangeFlag(to_i, to_j, to_i, to_j + 1);
		ChangeFlag(to_i, to_j, to_i, to_j);
		ChangeFlag(to_i, to_j, to_i + 1, to_j - 1);
		ChangeFlag(to_i, to_j, to_i + 1, to_j + 1);
		ChangeFlag(to_i, to_j, to_i + 1, to_j);
	}

	/// <summary>
	/// Applies a move to pos in place, with no bounds or ownership checks, and leaves turn1 alone.
	/// Nothing happens when the destination is occupied. From (2,2), going to (2,3) copies the
	/// piece, while going to (2,4) moves it and empties (2,2); either way the occupied neighbours
	/// of the destination are then converted.
	/// </summary>
	public void _move_custom (int from_i, int from_j, int to_i, int to_j, int[,] pos) {

		if (pos[to_i, to_j] == 0) {


			
			if (isNeibour (from_i, from_j, to_i, to_j)) {
				pos [to_i, to_j] = pos [from_i, from_j];
				ChangeAllFlags_custom (to_i, to_j, pos);
			}
			if (isNeibour2 (from_i, from_j, to_i, to_j)) {
				pos [to_i, to_j] = pos [from_i, from_j];
				pos [from_i, from_j] = 0;
				ChangeAllFlags_custom (to_i, to_j, pos);
			}

		}

	}

	/// <summary>
	/// Plays a move on row in the same way as _move_custom plays it on a copy, and also flips turn1
	/// whenever the destination was empty.
	/// </summary>
	public void _move (int from_i, int from_j, int to_i, int to_j) {

		if (row [to_i, to_j] == 0) {
		
			if (isNeibour (from_i, from_j, to_i, to_j)) {
				row [to_i, to_j] = row [from_i, from_j];
				ChangeAllFlags (to_i, to_j);
			}
			if (isNeibour2 (from_i, from_j, to_i, to_j)) {
				row [to_i, to_j] = row [from_i, from_j];
				row [from_i, from_j] = 0;
				ChangeAllFlags (to_i, to_j);
			}
		
		
			turn1 = !turn1;
		}
	}

	/// <summary>
	/// One candidate move, holding the same four coordinates that MakeMove parses from a string.
	/// </summary>
	public class GameMove {
		public GameMove () {}
		public int from_i {
			get;
			set;
		}
		public int from_j {
			get;
			set;
		}
		public int to_i {
			get;
			set;
		}
		public int to_j {
			get;
			set;
		}
	}

	/// <summary>
	/// Flipped by _move on each move to an empty cell, and by the MakeComputerMove methods when
	/// they pass.
	/// </summary>
	public bool turn1;

	/// <summary>
	/// For every piece of side, checks all 64 cells for an empty target within one or two steps.
	/// Each (from, to) pair appears once, but one target can appear under several sources. An empty
	/// list means side cannot move on game_position.
	/// </summary>
	public List<GameMove> FindAllMoves (int side, int[,] game_position) {

		List<GameMove> new_lis = new List<GameMove> ();

		for (int i=0; i<8; i++)
			for (int j=0; j<8; j++)
				if (game_position[i,j] == side) {
					for (int i_new=0; i_new<8; i_new++)
						for (int j_new=0; j_new<8; j_new++)
							if (isNeibour(i, j, i_new, j_new) || isNeibour2(i, j, i_new, j_new))
								if (game_position[i_new, j_new] == 0) {
									GameMove move = new GameMove();
									move.from_i = i;
									move.from_j = j;
									move.to_i = i_new;
									move.to_j = j_new;
									new_lis.Add (move);
								}
				}

		return new_lis;

	}

	/// <summary>
	/// Tests the live board row.
	/// </summary>
	public bool NoMoves (int side) {
		List<GameMove> ls = FindAllMoves (side, row);
		return (ls.Count == 0);
	}

	/// <summary>
	/// Logs each move as its four digits followed directly by its PriceOfMove2 score, so move
	/// "3425" scoring 0.5625 prints as "34250.5625".
	/// </summary>
	public void DebugAllMoves (int side, int[,] game_position) {
		List<GameMove> ls = FindAllMoves (side, game_position);
		for (int i=0; i<ls.Count; i++)
			Debug.Log (ls[i].from_i.ToString () + ls[i].from_j.ToString () + ls[i].to_i.ToString () + ls[i].to_j.ToString () + PriceOfMove2(side, ls[i], game_position).ToString ());
	}

	/// <summary>
	/// Copies begin_position and applies the move to the copy, leaving begin_position and turn1
	/// unchanged; the scoring methods rely on this to look ahead.
	/// </summary>
	public int[,] MoveResult (GameMove g_move, int[,] begin_position) {
		int[,] pos = new int[8,8];
		for (int i=0; i<8; i++)
			for (int j=0; j<8; j++)
				pos [i, j] = begin_position [i, j];
		_move_custom (g_move.from_i, g_move.from_j, g_move.to_i, g_move.to_j, pos);
		return pos;
	}

	/// <summary>
	/// Maps side 1 to 2 and 2 to 1; any other value gives 0, which would make NumberOfSide count
	/// empty cells.
	/// </summary>
	private int refl (int i) {
		int j = 0;
		if (i == 1)
			j = 2;
		if (i == 2)
			j = 1;
		
		return j;
	}

	public int NumberOfSide (int side, int[,] pos) {
		int x = 0;
		for (int i=0; i<8; i++)
			for (int j=0; j<8; j++)
				if (pos [i, j] == side)
					x = x + 1;

		return x;
	}

	/// <summary>
	/// Gives the share of pieces held by side, from 0 to 1: 5 against 3 gives 5/8 = 0.625. With no
	/// pieces on either side, the float division is 0/0 and yields NaN.
	/// </summary>
	public float PosScore (int side, int[,] pos) {
		float x = NumberOfSide (side, pos);
		float y = NumberOfSide (refl (side), pos);
		return (x / (x + y));
	}

	/// <summary>
	/// One-ply score: the piece share of side right after the move.
	/// </summary>
	public float PriceOfMove0 (int side, GameMove mov, int[,] pos) {
		return (PosScore (side, MoveResult (mov, pos)));
	}

	/// <summary>
	/// Two-ply score. It plays the move on a copy, picks the opponent reply with the highest
	/// PriceOfMove0 for the opponent, and returns side's piece share after that reply. minScore and
	/// minMove track a maximum; since they start at 0 with a strict &gt;, ties keep the earlier
	/// reply, and the first reply is used if every reply scores 0.
	/// </summary>
	public float PriceOfMove1 (int side, GameMove mov, int[,] pos) {
		int op_side = refl (side);
		int[,] afterMove;
		afterMove = MoveResult (mov, pos);
		List<GameMove> listOfMoves = FindAllMoves (op_side, afterMove);

		if (listOfMoves.Count > 0) {
			float minScore = 0.0f;
			float currentScore = 0.0f;
			GameMove minMove = listOfMoves [0];
			for (int i=0; i<listOfMoves.Count; i++) {
				currentScore = PriceOfMove0 (op_side, listOfMoves [i], afterMove);
				if (currentScore > minScore) {
					minScore = currentScore;
					minMove = listOfMoves [i];
				}
			}
			return (PriceOfMove0 (side, minMove, afterMove));
		} else {
			// With no reply, the score is one minus the opponent's fraction of the 64 cells: 10
			// opponent pieces give 1 - 10/64 = 0.84375.
			return (1 - (float) NumberOfSide (refl (side), MoveResult (mov, pos)) / (64));
		}
	}

	/// <summary>
	/// Plays the move on a copy and rates each opponent reply with PriceOfMove1 from the opponent's
	/// side. It then returns PriceOfMove1 for side, applied to the best-rated reply on the
	/// post-move board.
	/// </summary>
	public float PriceOfMove2 (int side, GameMove mov, int[,] pos) {
		int op_side = refl (side);
		int[,] afterMove;
		afterMove = MoveResult (mov, pos);
		List<GameMove> listOfMoves = FindAllMoves (op_side, afterMove);
		// With no reply to look at, the move is scored as PriceOfMove1 scores it.
		if (listOfMoves.Count == 0)
			return (PriceOfMove1 (side, mov, pos));
		float minScore = 0.0f;
		float currentScore = 0.0f;
		GameMove minMove = listOfMoves [0];
		for (int i=0; i<listOfMoves.Count; i++) {
			currentScore = PriceOfMove1 (op_side, listOfMoves [i], afterMove);
			if (currentScore > minScore) {
				minScore = currentScore;
				minMove = listOfMoves [i];
			}
		}
		return (PriceOfMove1 (side, minMove, afterMove));
	}

	/// <summary>
	/// Score used by the hard level. A jump that converts nothing loses 0.07, then the result is
	/// blended 85/15 with SpacePrice. A PriceOfMove1 of 0.6 on an empty jump becomes 0.53, and with
	/// SpacePrice 0.5 the total is 0.85*0.53 + 0.15*0.5 = 0.5255.
	/// </summary>
	public float FinalPrice1 (int side, GameMove mov, int[,] pos) {
		float price = PriceOfMove1 (side, mov, pos);
		if (isEmptyJump (side, mov, pos))
			price = price - 0.07f;
		price = 0.85f * price + 0.15f * SpacePrice (side, mov, pos);
		return price;
	}

	/// <summary>
	/// True when the move raises side's count by at least two. A one-step copy adds one piece, so
	/// it needs at least one conversion; a jump adds none, so it needs at least two.
	/// </summary>
	private bool isMoveStrong (int side, GameMove g_mov, int[,] pos) {
		return (NumberOfSide (side, MoveResult (g_mov, pos)) > NumberOfSide (side, pos) + 1);
	}

	/// <summary>
	/// Mobility measure: the number of pieces plus the number of available moves.
	/// </summary>
	private int SideSpace (int side, int[,] pos) {
		return (NumberOfSide (side, pos) + FindAllMoves (side, pos).Count);
	}

	/// <summary>
	/// Side's share of the combined SideSpace after the move; 20 against 30 gives 0.4.
	/// </summary>
	private float SpacePrice (int side, GameMove mov, int[,] pos) {
		float spSide = SideSpace (side, MoveResult (mov, pos));
		float spOther = SideSpace (refl (side), MoveResult (mov, pos));
		return (spSide / (spSide + spOther));
	}

	/// <summary>
	/// Keeps the moves from FindAllMoves that pass isMoveStrong, in the same order.
	/// </summary>
	public List<GameMove> FindStrongMoves (int side, int[,] game_position) {

		List<GameMove> ls = FindAllMoves (side, game_position);

		List<GameMove> newls = new List<GameMove> ();

		for (int i = 0; i < ls.Count; i++)
			if (isMoveStrong (side, ls [i], game_position))
				newls.Add (ls [i]);

		return newls;

	}

	/// <summary>
	/// True when the move lowers the opponent's count, meaning at least one opponent piece was
	/// converted.
	/// </summary>
	private bool isMoveWithEat (int side, GameMove g_mov, int[,] pos) {
		return (NumberOfSide (refl (side), MoveResult (g_mov, pos)) < NumberOfSide (refl (side), pos));
	}

	/// <summary>
	/// A two-step jump that converts nothing: it empties the source cell with no gain, and
	/// FinalPrice1 penalises it.
	/// </summary>
	private bool isEmptyJump (int side, GameMove g_mov, int[,] pos) {
		return (!isMoveWithEat (side, g_mov, pos) && isNeibour2 (g_mov.from_i, g_mov.from_j, g_mov.to_i, g_mov.to_j));
	}

	/// <summary>
	/// Checks a move against row: the source holds a piece of either side, the target is empty, and
	/// the target is within two steps. Indices outside 0 to 7 throw IndexOutOfRangeException.
	/// </summary>
	public bool isMoveLegal (int from_i, int from_j, int to_i, int to_j) {
		bool legality = ((row [from_i, from_j] == 1) || (row [from_i, from_j] == 2));
		legality = legality && (row [to_i, to_j] == 0);
		legality = legality && (isNeibour(from_i, from_j, to_i, to_j) || isNeibour2(from_i, from_j, to_i, to_j));
		return legality;
	}

	/// <summary>
	/// Hard level: plays the move with the highest FinalPrice1, keeping the first move on ties.
	/// With no move it passes by flipping turn1, but only if the opponent can move; when neither
	/// side can move, turn1 is left as it is.
	/// </summary>
	public void MakeComputerMove_hard (int side) {

		List<GameMove> ls = FindAllMoves (side, row);

		if (ls.Count > 0) {

			float minScore = 0.0f;
			float currentScore = 0.0f;
			GameMove minMove = ls [0];
			for (int i=0; i<ls.Count; i++) {
				currentScore = FinalPrice1 (side, ls [i], row);
				if (currentScore > minScore) {
					minScore = currentScore;
					minMove = ls [i];
				}
			}
			_move (minMove.from_i, minMove.from_j, minMove.to_i, minMove.to_j);
		} else {
			List<GameMove> lsOpponent = FindAllMoves (refl (side), row);
			if (lsOpponent.Count > 0)
				turn1 = !turn1;
		}
	}

	/// <summary>
	/// Normal level: same selection and pass handling, ranked by PriceOfMove0, the immediate piece
	/// share.
	/// </summary>
	public void MakeComputerMove_normal (int side) {

		List<GameMove> ls = FindAllMoves (side, row);

		if (ls.Count > 0) {

			float minScore = 0;
			float currentScore = 0.0f;
			GameMove minMove = ls [0];
			for (int i=0; i<ls.Count; i++) {
				currentScore = PriceOfMove0 (side, ls [i], row);
				if (currentScore > minScore) {
					minScore = currentScore;
					minMove = ls [i];
				}
			}
			_move (minMove.from_i, minMove.from_j, minMove.to_i, minMove.to_j);
		} else {
			List<GameMove> lsOpponent = FindAllMoves (refl (side), row);
			if (lsOpponent.Count > 0)
				turn1 = !turn1;
		}
	}

	/// <summary>
	/// Easy level: same selection and pass handling, ranked by SpacePrice.
	/// </summary>
	public void MakeComputerMove_easy (int side) {

		List<GameMove> ls = FindAllMoves (side, row);

		if (ls.Count > 0) {

			float minScore = 0.0f;
			float currentScore = 0.0f;
			GameMove minMove = ls [0];
			for (int i=0; i<ls.Count; i++) {
				currentScore = SpacePrice (side, ls [i], row);
				if (currentScore > minScore) {
					minScore = currentScore;
					minMove = ls [i];
				}
			}
			_move (minMove.from_i, minMove.from_j, minMove.to_i, minMove.to_j);
		} else {
			List<GameMove> lsOpponent = FindAllMoves (refl (side), row);
			if (lsOpponent.Count > 0)
				turn1 = !turn1;
		}
	}

	/// <summary>
	/// Chooses the move as MakeComputerMove_easy does but returns it in the four-digit form
	/// MakeMove reads, or "pass" when side has no move; row and turn1 are not changed.
	/// </summary>
	public string ReturnComputerMove_easy (int side) {

		List<GameMove> ls = FindAllMoves (side, row);

		if (ls.Count > 0) {

			float minScore = 0.0f;
			float currentScore = 0.0f;
			GameMove minMove = ls [0];
			for (int i=0; i<ls.Count; i++) {
				currentScore = SpacePrice (side, ls [i], row);
				if (currentScore > minScore) {
					minScore = currentScore;
					minMove = ls [i];
				}
			}
			return (minMove.from_i.ToString () + minMove.from_j.ToString () + minMove.to_i.ToString () + minMove.to_j.ToString ());
		} else {
			return "pass";
		}
	}

	/// <summary>
	/// Same as ReturnComputerMove_easy but ranked by PriceOfMove0, matching
	/// MakeComputerMove_normal.
	/// </summary>
	public string ReturnComputerMove_normal (int side) {

		List<GameMove> ls = FindAllMoves (side, row);

		if (ls.Count > 0) {

			float minScore = 0;
			float currentScore = 0.0f;
			GameMove minMove = ls [0];
			for (int i=0; i<ls.Count; i++) {
				currentScore = PriceOfMove0 (side, ls [i], row);
				if (currentScore > minScore) {
					minScore = currentScore;
					minMove = ls [i];
				}
			}
			return (minMove.from_i.ToString () + minMove.from_j.ToString () + minMove.to_i.ToString () + minMove.to_j.ToString ());
		} else {
			return "pass";
		}
	}

	/// <summary>
	/// Same as ReturnComputerMove_easy but ranked by FinalPrice1, matching MakeComputerMove_hard.
	/// </summary>
	public string ReturnComputerMove_hard (int side) {

		List<GameMove> ls = FindAllMoves (side, row);

		if (ls.Count > 0) {

			float minScore = 0.0f;
			float currentScore = 0.0f;
			GameMove minMove = ls [0];
			for (int i=0; i<ls.Count; i++) {
				currentScore = FinalPrice1 (side, ls [i], row);
				if (currentScore > minScore) {
					minScore = currentScore;
					minMove = ls [i];
				}
			}
			return (minMove.from_i.ToString () + minMove.from_j.ToString () + minMove.to_i.ToString () + minMove.to_j.ToString ());
		} else {
			return "pass";
		}
	}
}
