/*
 * Board symbol that asks the symbol maze, when the player steps on it, whether it is the next one
 * in the sequence.
 */
using UnityEngine;

public class Symbol : MonoBehaviour {

	public int symbol;
	private Vector3 positionInBoard;
	private	bool playerInSymbol;
	private bool isFollowingSecuence = true;

	public Symbol (int symbol, Vector3 positionInBoard){
		this.symbol = symbol;
		this.positionInBoard = positionInBoard;
	}


	public Vector3 GetPositionOnBoard(){
		return positionInBoard;
	}

	public void SetPositionOnBoard(Vector3 position){
		positionInBoard = position;
	}

	/// <summary>
	/// Matches on the symbol number only, not on board position.
	/// </summary>
	public bool Equals(Symbol other){
		return this.symbol == other.symbol;
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag.Equals ("Player") && !playerInSymbol) {
			playerInSymbol = true;
			if(SymbolMaze.instance.IsNextInSecuence(this)){
				isFollowingSecuence = true;
			}else{
				isFollowingSecuence = false;
			}
		}
	}

	void OnTriggerStay2D(Collider2D other){
		// A wrong symbol clears its occupied flag while the player still stands on it.
		if (other.tag.Equals ("Player") && playerInSymbol && !isFollowingSecuence) {
			playerInSymbol = false;
		}
	}

	void OnTriggerExit2D(Collider2D other){
		if(other.tag.Equals ("Player")){
			playerInSymbol = false;
		}
	}
}
