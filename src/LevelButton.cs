/*
 * Holds a level-select button's label, unlock value, three star objects and padlock; Start and
 * Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelButton : MonoBehaviour {

    public Text levelText;
    public int unlocked;

    public GameObject star1;
    public GameObject star2;
    public GameObject star3;

    public GameObject padLock;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
