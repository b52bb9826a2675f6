using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System;

//wrap array management in a class - it will be better encapsulated and easier to manage later
public class MoveBubbleGrid : MonoBehaviour {
	/// <summary>
	/// Indexed [row, col]; it is sized to G.moverows by G.movecols in ResetBox, so every accessor
	/// throws until ResetBox has run.
	/// </summary>
	private Bubble[,] boxGrid;
	private int _rows;
	private int _cols;
	private Vector3 SetScale;
	private Vector3 SetShake;

	//These calls just redirect to the underlying 2D array just like BubbleGrid does
	public Bubble Get(Index index) {
		return boxGrid[index.row,index.col];
	}
	public Bubble Get(int row,int col) {
		return boxGrid[row,col];
	}
	
	public void Set(Index index, Bubble bubble) {
		boxGrid[index.row,index.col] = bubble;
	}
	
	public void Set(int row,int col, Bubble bubble) {
		boxGrid[row,col] = bubble;
	}
	
	public void Remove(Index index) {
		boxGrid[index.row,index.col] = null;
	}
	
	//Now we can calculate the number of existing bubbles on demand when we need it
	//This gets rid of unnecessary operations each time we add / remove bubbles
	public int Count {
		get {
			int count = 0;
			for( int r = 0; r < _rows; r++) {
				for( int c = 0; c < _cols; c++) {
					if(boxGrid[r,c] != null) {
						count++;
					}
				}
			}
			return count;
		}
	}

	/// <summary>
	/// 使得气泡振动.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="rect">Rect.</param>
	public void BullShake(Index index, LBRect rect){
		float shake_right = 8f; 
		// Only rows strictly above start_row get shaken, so a hit on row 4 shakes rows 4 down to 1
		// and never row 0.
		int start_row = (index.row - 4) < 0 ? 0 : (index.row - 4);
		for (int r = index.row; r > start_row; r--) {
			float shake_top = 8f; 
			float tween_time = 0.4f; 
			// The sideways push shrinks by one unit per row away from the hit: 7, 6, 5, 4.
			shake_right -= 1f;
			for (int c = 0; c < _cols; c++) {
				Bubble b = boxGrid[r, c];
				// Only columns within two of the hit column take part, and the three excluded
				// types never move.
				if (b != null && (Mathf.Abs (index.col - c) < 3) && b.type != Bubble.Type.Color54 && b.type != Bubble.Type.Color59 && b.type != Bubble.Type.Color60) {
					shake_top -= 1f;
					// Each bubble shaken in a row gets a shorter tween and a smaller lift than the
					// one before; six bubbles in a row would take the time down to 0.1 seconds.
					tween_time -= 0.05f;

					// This is an exact float compare, so the pulse only fires for bubbles whose
					// scale was set to exactly 1.08.
					if (b.transform.localScale.x == 1.08f) {
						b.transform.DOScale (Vector3.one, 0.2f).SetEase (Ease.InOutSine);
						SetScale.Set (1.08f, 1.08f, 1f);
						b.transform.DOScale (SetScale, 0.2f).SetDelay (0.2f).SetEase (Ease.InOutSine);
					}
					if ((index.col - c) < 3 && (index.col - c) >= 0) {
						SetShake.Set(b.transform.localPosition.x - shake_right, b.transform.localPosition.y + shake_top, 0);
						b.transform.DOLocalMove (SetShake, tween_time, false).SetEase (Ease.OutQuad);
					}
					if ((index.col - c) > -3 && (index.col - c) < 0) {
						SetShake.Set(b.transform.localPosition.x + shake_right, b.transform.localPosition.y + shake_top, 0);
						b.transform.DOLocalMove (SetShake, tween_time, false).SetEase (Ease.OutQuad);
					}
					// The return target is read from the current local position before the outward
					// tween has moved it, so the bubble springs back to where it started.
					SetShake.Set(b.transform.localPosition.x, b.transform.localPosition.y, 0);
					b.transform.DOLocalMove (SetShake, tween_time, false).SetDelay(tween_time).SetEase (Ease.OutBack);
				}
			}
		}
	}

	/// <summary>
	/// 使得气泡振动.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="rect">Rect.</param>
	public void BullShakeRotate(Index index, LBRect rect){
		// Same shake as BullShake, but with a stronger lift that drops by 2 per bubble, and the
		// pulse always runs unless the type is excluded.
		float shake_right = 8f; 
		int start_row = (index.row - 4) < 0 ? 0 : (index.row - 4);
		for (int r = index.row; r > start_row; r--) {
			float shake_top = 15f; 
			float tween_time = 0.4f; 
			shake_right -= 1f;
			for (int c = 0; c < _cols; c++) {
				Bubble b = boxGrid[r, c];
				if (b != null && (Mathf.Abs (index.col - c) < 3)) {
					shake_top -= 2f;
					tween_time -= 0.05f;
					if (b.type != Bubble.Type.Color53 && b.type != Bubble.Type.Color54 && b.type != Bubble.Type.Color59 && b.type != Bubble.Type.Color60) {
						b.transform.DOScale (Vector3.one, 0.2f).SetEase (Ease.InOutSine);
						SetScale.Set (1.08f, 1.08f, 1f);
						b.transform.DOScale (SetScale, 0.2f).SetDelay (0.2f).SetEase (Ease.InOutSine);
					}
					if ((index.col - c) < 3 && (index.col - c) >= 0) {
						SetShake.Set(b.transform.localPosition.x - shake_right, b.transform.localPosition.y + shake_top, 0);
						b.transform.DOLocalMove (SetShake, tween_time, false).SetEase (Ease.OutQuad);
					}
					if ((index.col - c) > -3 && (index.col - c) < 0) {
						SetShake.Set(b.transform.localPosition.x + shake_right, b.transform.localPosition.y + shake_top, 0);
						b.transform.DOLocalMove (SetShake, tween_time, false).SetEase (Ease.OutQuad);
					}
					SetShake.Set(b.transform.localPosition.x, b.transform.localPosition.y, 0);
					b.transform.DOLocalMove (SetShake, tween_time, false).SetDelay(tween_time).SetEase (Ease.OutBack);
				}
			}
		}
	}

	/// <summary>
	/// Gets all unique bubble types in the grid.
	/// </summary>
	/// <returns>The all unique color types.</returns>
	public List<Bubble.Type> GetAllUniqueTypes() {
		List<Bubble.Type> uniqueTypes = new List<Bubble.Type>();

		int start_row = 0;
		int end_row = 0;

		// Add type 1 scans the whole grid; other modes scan only the lowest occupied row and up to
		// three rows above it.
		if(CommonDataBubble.current_game_addType == 1){
			start_row = G.moverows - 1;
			end_row = 0;
		}else{
			// MaxRow is -1 on an empty grid, so the loop below never runs and the list comes back
			// empty.
			start_row = MaxRow;
			end_row = (start_row - 3) >= 0 ? (start_row - 3) : 0;
		}

		for( int r = start_row; r >= end_row; r--) {
			for( int c = 0; c < G.movecols; c++) {
				Bubble b = boxGrid[r,c];
				if (b != null) {
					Bubble.Type type = b.type;
					// Only type values of 8 or less count as plain colours; the others are special
					// bubbles.
					if (!uniqueTypes.Contains (type) && (int)b.type <= 8) {
						uniqueTypes.Add (type);
					}
				}
			}
		}
		
		return uniqueTypes;
	}

	/// <summary>
	/// Gets all plain colored bubbles in the grid.
	/// </summary>
	/// <returns>The bubbles.</returns>
	public List<Bubble> GetAllBubbleCanMoveTo() {
		List<Bubble> uniqueTypes = new List<Bubble>();

		int start_row = 0;
		int end_row = 0;
		
		// This branch keys on current_game_type, not on current_game_addType as GetAllUniqueTypes
		// does.
		if(CommonDataBubble.current_game_type == 4){
			start_row = G.moverows - 1;
			end_row = 0;
		}else{
			start_row = MaxRow;
			// Outside type 4, only the lowest occupied row and up to seven rows above it are
			// searched.
			end_row = (start_row - 7) >= 0 ? (start_row - 7) : 0;
		}
		for( int r = start_row; r >= end_row; r--) {
			for( int c = 0; c < G.movecols; c++) {
				Bubble b = boxGrid[r,c];
				if (b != null && (int)b.type <= 8) {
					uniqueTypes.Add (b);
				}
			}
		}
		
		return uniqueTypes;
	}
	/// <summary>
	/// Gets all unique bubble types in the grid in window
	/// </summary>
	/// <returns>The all unique color types.</returns>
	public List<Bubble.Type> GetAllWindowShowUniqueTypes() {
		List<Bubble.Type> uniqueTypes = new List<Bubble.Type>();

		int start_row = MaxRow;
		int end_row = ((start_row - 3) <= 0 ? 0 : (start_row - 3));

		// Rows MaxRow-3 (or 0) to MaxRow, both included: the row nearest the shooter is scanned
		// too, so a single occupied row gives its own colours.
		for( int r = end_row; r <= start_row; r++) {
			for( int c = 0; c < G.movecols; c++) {
				Bubble b = boxGrid[r,c];
				if(b != null) {
					Bubble.Type type = b.type;
					if(!uniqueTypes.Contains(type) && (int)b.type <= 8){
						uniqueTypes.Add(type);
					}
				}
			}
		}
		
		return uniqueTypes;
	}

	public void ResetBox() {
		_rows = G.moverows;
		_cols = G.movecols;
		// The old grid is dropped without touching its bubbles; only add type 2 destroys the
		// "moveball" objects.
		boxGrid = new Bubble[_rows,_cols];

		if (CommonDataBubble.current_game_addType == 2) {	//消除整行销毁气泡机制

			GameObject[] balls = GameObject.FindGameObjectsWithTag ("moveball");
			for (int i = 0; i < balls.Length; i++) {
				if (balls [i]) {
					Destroy (balls [i]);
				}
			}
		}
	}

	public int MaxRow {
		get {
			// Returns the highest occupied row index, or -1 when the grid is empty.
			int maxRow = -1;
			for( int r = 0; r < _rows; r++) {
				for( int c = 0; c < _cols; c++) {
					if(boxGrid[r,c] != null) {
						if(r > maxRow){
							maxRow = r;
						}
					}
				}
			}
			return maxRow;
		}
	}
}
