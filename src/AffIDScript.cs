/*
 * Shows the stored ID_PLAYER value on this object's label, or an error text when none is saved.
 */
using UnityEngine;

public class AffIDScript : MonoBehaviour
{
    void Start()
    {
        string id = PlayerPrefs.GetString("ID_PLAYER", "-1");
        if (id == "-1")
        {
            GetComponent<UILabel>().text = "ID : ERROR.";
        }
        else
        {
            GetComponent<UILabel>().text = "ID : " + id;
        }
    }

    void Update()
    {

    }
}
