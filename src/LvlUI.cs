using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level buttons are enabled only up to the highest level reached, which counts as 1 when none is
/// saved.
/// </summary>
public class LvlUI : MonoBehaviour
{

    public int ID;

    // Use this for initialization
	void Start ()
{
	    if (PlayerPrefs.GetInt("lvlreached",1)>=ID)        
        GetComponent<Button>().interactable = true;
	    else
        GetComponent<Button>().interactable = false;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
