/*
 * Holds a source string plus TextMeshPro and legacy Text targets; Start, Update and the
 * context-menu UpdateText all have empty bodies.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ArabTextFixer : MonoBehaviour {

    public string text;

    public TextMeshProUGUI textDisplay;
    public Text textDisplay2;

    private void Start()
    {
        
    }

    [ContextMenu("Test")]
    void UpdateText ()
    {
        
    }

    
    // Update is called once per frame
    void Update () {
		
	}
}
