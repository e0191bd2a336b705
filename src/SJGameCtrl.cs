/*
 * Sets up and runs one round: Awake sets the static `ins` and runs the name generator, and Start
 * opens the title scene. GameReady shuffles spawn points and colors, hides and resets every
 * player, then the InitPlayer coroutine names, colors and shows them one at a time. GameStart sets
 * the static `isStart` flag, which the players and their trigger objects read before acting.
 * CheckSuccess counts the opponents that have been deactivated, and Escape quits through TJApp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SJGameCtrl : MonoBehaviour
{
    /// <summary>
    /// Static, so every SJPlayer and trigger script reads the same flag; SJPlayer clears it when
    /// the round ends.
    /// </summary>
    public static bool isStart;
    public static SJGameCtrl ins = null;
    public NameCreater nameCreater;
    public List<SJPlayer> players;
    public List<Color> Colors;
    public List<Transform> transforms;
    // Use this for initialization
    void Awake()
    {
        Debug.Log(TJSDKBase.Instance);
        Debug.Log(VELMENEX.DevKit.TJDK.GO);
        ins = this;
        nameCreater.Init();
    }

    // Use this for initialization
    void Start()
    {

        SceneManager.instance.OpenScene(SceneManager.SceneName.Title);
    }

    public void GameReady()
    {
        // The lists are shuffled, so index i gets a random spawn point and color each round.
        // `transforms` and `Colors` need at least players.Count entries, because both are indexed
        // by player index.
        transforms = randomList(transforms);
        Colors = randomList(Colors);
        for (int i = 0; i < players.Count; i++)
        {
            // Players stay hidden until InitPlayer shows them; their rotation and velocity are
            // cleared so nothing carries over from the last round.
            players[i].gameObject.SetActive(false);      
            players[i].transform.eulerAngles = Vector3.zero;      
            players[i].RoleTran.transform.eulerAngles = Vector3.zero;    
            players[i].PlayerRig.velocity = Vector3.zero;
            players[i].transform.position = transforms[i].position;      
        }
        StartCoroutine(InitPlayer());
    }

    public void GameStart()
    {   
        isStart = true;
    }

    IEnumerator InitPlayer()
    {
        // Player i (i ≥ 1) takes names[i-1], so this list needs at least players.Count − 1
        // entries.
        List<string> names = NameCreater.GetName(9, 4);
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < players.Count; i++)
        {
            // The random 0.1–0.3 s wait before each player makes them appear one after another
            // rather than all at once.
            yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
            // Index 0 is named by GetPlayerName; every other index takes a generated name.
            if(i == 0){
                players[i].Init(NameCreater.GetPlayerName(), Colors[0]);
            }
            else{
                players[i].Init(names[i-1], Colors[i]);
            }  
            players[i].gameObject.SetActive(true);  
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TJApp.Quit();
        }
    }





    /// <summary>
    /// Shuffles by repeatedly moving a random element of a copy into a new list until the copy is
    /// empty. The source list is left unchanged and a new list is returned.
    /// </summary>
    public List<Transform> randomList(List<Transform> source)
    {
        List<Transform> templist = new List<Transform>();
        for (int i = 0; i < source.Count; i++)
        {
            templist.Add(source[i]);
        }
        List<Transform> tempSourcelist = new List<Transform>();
        do
        {
            int index = Random.Range(0, templist.Count);
            tempSourcelist.Add(templist[index]);
            templist.RemoveAt(index);
        } while (templist.Count > 0);
        return tempSourcelist;
    }

    /// <summary>
    /// The same shuffle as the Transform overload, applied to colors.
    /// </summary>
    public List<Color> randomList(List<Color> source)
    {
        List<Color> templist = new List<Color>();
        for (int i = 0; i < source.Count; i++)
        {
            templist.Add(source[i]);
        }
        List<Color> tempSourcelist = new List<Color>();
        do
        {
            int index = Random.Range(0, templist.Count);
            tempSourcelist.Add(templist[index]);
            templist.RemoveAt(index);
        } while (templist.Count > 0);
        return tempSourcelist;
    }

    public bool CheckSuccess()
    {
        int killCount = 0;
        for (int i = 0; i < players.Count; i++)
        {
            // An opponent counts as killed once its GameObject is inactive, which happens when it
            // touches layer 12.
            if(players[i].isOpponent && !players[i].gameObject.activeInHierarchy){
                killCount++;
            }
        }

        // Succeeds only when exactly nine opponents are down.
        return killCount == 9;
    }
}
