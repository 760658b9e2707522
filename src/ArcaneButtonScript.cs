/*
 * When pressed, asks the parent panel to describe this button's arcane and leaves only this
 * button's highlight lit among all_background.
 */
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
	
	void OnPress (bool isPressed) 
    {

        if(isPressed)
        {
            parent.aff_description(value);
            // This hides every highlight before showing this button's one.
            foreach (UISlicedSprite other_background in all_background)
                other_background.enabled = false;
            // Set after the loop, so it stays lit even when it is also listed in all_background.
            background.enabled = true;
        }


	}

    
}
