using UnityEngine;

public class ArcaneButtonScript : MonoBehaviour {

    public GameSettingsScript.arcane value;
    public PanelUpgradeScript parent;
    public UISlicedSprite background;
    public UISlicedSprite[] all_background;

	// Use this for initialization
	void Awake()
    {

    }
    void Start () 
    {
	
	}

    void Update()
    {

    }
	
	/// <summary>
	/// NGUI calls this on both press and release; only the press updates the panel.
	/// </summary>
	void OnPress (bool isPressed) 
    {

        if(isPressed)
        {
            parent.aff_description(value);
            // This hides every highlight before showing this button's one. Inside the loop the
            // name refers to the loop variable; after it, it refers to this button's own field.
            foreach (UISlicedSprite background in all_background)
                background.enabled = false;
            background.enabled = true;
        }


	}

    
}
