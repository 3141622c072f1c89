/*
 * Each frame, checks for released keys and sends test submissions through SpilGamesAPI.instance: A
 * sends a fixed score of 101, and S through H send awards one to five. A and S act only when
 * QA_DEBUG is set, while D through H always log their key but submit only under QA_DEBUG.
 */
using UnityEngine;

public class AdapterManager : MonoBehaviour {

    void Start () {

    }

    /// <summary>
    /// GetKeyUp is true only on the frame a key is released, so holding a key submits once.
    /// </summary>
    void Update () {
        // QA debug score/award submit keys
        if (SpilGamesAPI.hasScores && (Input.GetKeyUp(KeyCode.A)) && SpilGamesAPI.QA_DEBUG) {
            //Add Score called on keypress
            SpilGamesAPI.instance.ScoreSubmit(101);
            Debug.Log("A down");
        }

        if (SpilGamesAPI.awards > 0 && (Input.GetKeyUp(KeyCode.S)) && SpilGamesAPI.QA_DEBUG) {
            SpilGamesAPI.instance.AwardSubmit("award1");   Debug.Log("S down");  }

        // The awards count gates each key, for example D needs at least two awards and H at least
        // five.
        if (SpilGamesAPI.awards > 1 && (Input.GetKeyUp(KeyCode.D))) {
            if (SpilGamesAPI.QA_DEBUG) SpilGamesAPI.instance.AwardSubmit("award2");   Debug.Log("D down");  }

        if (SpilGamesAPI.awards > 2 && (Input.GetKeyUp(KeyCode.F))) {
            if (SpilGamesAPI.QA_DEBUG) SpilGamesAPI.instance.AwardSubmit("award3");   Debug.Log("F down");  }

        if (SpilGamesAPI.awards > 3 && (Input.GetKeyUp(KeyCode.G))) {
            if (SpilGamesAPI.QA_DEBUG) SpilGamesAPI.instance.AwardSubmit("award4");   Debug.Log("G down");  }

        if (SpilGamesAPI.awards > 4 && (Input.GetKeyUp(KeyCode.H))) {
            if (SpilGamesAPI.QA_DEBUG) SpilGamesAPI.instance.AwardSubmit("award5");   Debug.Log("H down");  }
    }
}
