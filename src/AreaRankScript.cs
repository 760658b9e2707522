/*
 * Reports survival scores to a web service and shows the returned ranks. Awake copies player data
 * from the settings object. Start reads the saved ID and, when none is saved, runs GetID, which
 * asks the server for an ID and stores it under ID_PLAYER. add_score starts PostScores only once
 * an ID is known. Each request carries an MD5 hash of its fields and secretKey, and a reply is
 * used only when it passes verif_string.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
public class AreaRankScript : MonoBehaviour
{
    private LanguageScript language;
    private int spell_1;
    private GameSettingsScript settings;
    public UILabel rank_day;
    public UILabel rank_all;
    private int time_played_normal;
    private int time_played_survival;
    private int friends = 0;
    private string addScoreURL = "http://scores.example//mana_defense_scr/add_score.php?";
    private string define_id_URL = "http://scores.example//mana_defense_scr/define_id.php?";
    /// <summary>
    /// "-1" marks that no ID is known; it is also the PlayerPrefs default read in Start.
    /// </summary>
    private string id = "-1";
    private string name = "Anonymous";
    private int score = 60;
    private int map = 1;
    private int spell_2 = 1;
    private string secretKey = "YOUR_SECRET_KEY";
    private int player_level = 1;
    private int nbr_play = 1;

    void Awake()
    {
        settings = GameObject.Find("__GameSettings").GetComponent<GameSettingsScript>();
        language = GameObject.Find("__Language").GetComponent<LanguageScript>();
        
       
        name = settings.player_pseudo;
        spell_1 = settings.int_value_spell()[0];
        spell_2 = settings.int_value_spell()[1];
        nbr_play = settings.player_game;
        time_played_normal = settings.player_played_normal;
        time_played_survival = settings.player_played_survival;
        player_level = settings.player_level;
    }
    void Start()
    {



        id = PlayerPrefs.GetString("ID_PLAYER", "-1");
        if (id == "-1")
            StartCoroutine(GetID());
    }

    IEnumerator PostScores()
    {
        
        // The fields are joined with no separators, in this order, with secretKey last, before
        // hashing.
        string hash = getMd5Hash(id + name + score + map + spell_1 + spell_2 + secretKey);

        string post_url = addScoreURL + "name=" + WWW.EscapeURL(name) + "&id=" + id + "&score=" + score + "&map=" + map + "&spell_1=" + spell_1 + "&spell_2=" + spell_2 + "&hash=" + hash;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW(post_url);
        yield return hs_post;
        // Wait until the download is done

        if (hs_post.error != null)
        {
            rank_all.text = "Connection error!";
            rank_day.text = "Connection error!";
        }
        else
        {
            Debug.Log("chaine to parse = #" + hs_post.text + "#");
            if (verif_string(hs_post.text))
            {
                // The reply holds '@'-separated ranks: the first is overall and the second is
                // daily. For example, "12@3" makes rank_all show divers(11), 12 and divers(9), and
                // rank_day show 3 in the same way. A rank of "1" takes the divers(58) suffix
                // instead, and "0" shows only divers(10).
                if (parse_str_web(hs_post.text)[0] == "1")
                {
                    rank_all.text = language.get_divers(11) + " " + parse_str_web(hs_post.text)[0] + "" + language.get_divers(58);
                }
                else if (parse_str_web(hs_post.text)[0] != "0")
                {
                    rank_all.text = language.get_divers(11) + " " + parse_str_web(hs_post.text)[0] + "" + language.get_divers(9);
                }
                else
                {
                    rank_all.text = language.get_divers(10);
                }


                if (parse_str_web(hs_post.text)[1] == "1")
                {
                    rank_day.text = language.get_divers(11) + " " + parse_str_web(hs_post.text)[1] + "" + language.get_divers(58);
                }
                else if (parse_str_web(hs_post.text)[1] != "0")
                {
                    rank_day.text = language.get_divers(11) + " " + parse_str_web(hs_post.text)[1] + "" + language.get_divers(9);
                }
                else
                {
                    rank_day.text = language.get_divers(10);
                }
            }
           
           
            
        }
    }

    IEnumerator GetID()
    {

        string hash = getMd5Hash(id + name + player_level + spell_1 + spell_2 + time_played_normal + time_played_survival + nbr_play + friends + secretKey);

        string post_url = define_id_URL + "id=" + WWW.EscapeURL(id) + "&name=" + WWW.EscapeURL(name) + "&level=" + player_level + "&spell_1=" + spell_1 + "&spell_2=" + spell_2 + "&time_normal=" + time_played_normal + "&time_survival=" + time_played_survival + "&nbr_play=" + nbr_play + "&friends=" + friends + "&hash=" + hash;

        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW(post_url);
        yield return hs_post;
        // Wait until the download is done
        if (hs_post.error != null)
        {
            print("There was an error posting the high score: " + hs_post.error);
        }
        else
        {
            if (verif_string(hs_post.text))
            {
                // The whole reply becomes the ID once it has been checked to hold only digits,
                // spaces and '@'. An empty reply also passes that check.
                id = hs_post.text;
                PlayerPrefs.SetString("ID_PLAYER", id);
            }
            
        }
    }

    /// <summary>
    /// Splits on '@' into a fixed three-slot array, building each part one character at a time.
    /// Parts that are not present stay null, so "5@2" gives "5", "2" and null.
    /// </summary>
    public string[] parse_str_web(string web_text)
    {
       
        string[] all_rank = new string[3];


        int j = 0;
        for (int i = 0; i < web_text.Length; i++)
        {

            if (web_text[i] != '@')
            {
                all_rank[j] += web_text[i];

            }
            else
            {
                j++;
            }
        }
        return all_rank;
}
    static string getMd5Hash(string input)
    {
        
        MD5 md5Hasher = MD5.Create();

        // The bytes come from the platform's default text encoding. Each of MD5's 16 bytes is
        // written as two lowercase hex digits, which gives 32 characters.
        byte[] data = md5Hasher.ComputeHash(System.Text.Encoding.Default.GetBytes(input));

        System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();

        for (int i = 0; i < data.Length; i++)
        {
            sBuilder.Append(data[i].ToString("x2"));
        }

        return sBuilder.ToString();
    }

    public void add_score(int scr)
    {
        // The map is read from settings at call time. Without an ID the score is neither posted
        // nor kept for later.
        map = settings.map_survival;
        score = scr;
        if(id != "-1")
        StartCoroutine(PostScores());
    }
    /// <summary>
    /// Checks that the text holds only digits, spaces and '@'.
    /// </summary>
    public bool verif_string(string result)
    {
        // An empty string returns true.
        for (int i = 0; i < result.Length; i++)
        { 
            if( result[i] != '0' && result[i] != '1' && result[i] != '2' && result[i] != '3' && result[i] != '4' && result[i] != '5' && result[i] != '6' && result[i] != '7' && result[i] != '8' && result[i] != '9' && result[i] != ' ' && result[i] != '@')
                return false;
        }
            return true;
    }

    void Update()
    {

    }

}
