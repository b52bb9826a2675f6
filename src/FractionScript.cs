/*
 * Shows a number as three digit sprites, then slides this object upward with a tween. setNumber is
 * the entry point: it stores the value, redraws the digits, then starts the move.
 */
using UnityEngine;
using DG.Tweening;

public class FractionScript : MonoBehaviour {

	public SpriteRenderer bullemanage01, bullemanage02, bullemanage03;
	public Sprite[] sprite_array;
	private int fraction_num;

	private void RemoveSprite(){
		// Moves the object 80 units up over half a second at linear speed, snapping to whole
		// values.
		gameObject.transform.DOMoveY(gameObject.transform.position.y + 80, 0.5F, true).SetEase(Ease.Linear).SetAutoKill(true);
	}
	public void setNumber(int num){
		fraction_num = num;
		changeNUM();
		RemoveSprite();
	}

	//根据数字切换数字分数纹理图
	private void changeNUM(){
		int num = fraction_num;
		if (num < 10) {
			bullemanage01.sprite = sprite_array [0];
			bullemanage02.sprite = sprite_array [0];
			bullemanage03.sprite = sprite_array [num];
		} 
		else if (num < 100) {
			bullemanage01.sprite = sprite_array [0];
			bullemanage02.sprite = sprite_array [num / 10];
			bullemanage03.sprite = sprite_array [num % 10];
		} 
		else if (num < 1000) {
			// For example 347 picks sprite indices 3, 4 and 7, while 47 picks 0, 4 and 7; values
			// of 1000 or more leave all three sprites unchanged.
			bullemanage01.sprite = sprite_array [num / 100];
			bullemanage02.sprite = sprite_array [num % 100 / 10];
			bullemanage03.sprite = sprite_array [num % 100 % 10];
		} 
	}
}
