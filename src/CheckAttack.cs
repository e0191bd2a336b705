using UnityEngine;

public class CheckAttack : MonoBehaviour
{
    public SJPlayer player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // Fires only while a round is running; the hit box turns itself off after the first
        // qualifying contact so one swing grabs at most one fighter.
        if(other.gameObject.layer == 11 && SJGameCtrl.isStart){
            player.AttackSuccess(other.GetComponent<SJPlayer>());
            gameObject.SetActive(false);
        }
    }
}
