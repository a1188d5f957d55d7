/*
 * Holds the CardsManager.CardsInfo index that ListOfCardsManager assigns to each spawned card.
 */
using UnityEngine;

public class IDCard : MonoBehaviour {
    public int ObjectToCreate;
}
