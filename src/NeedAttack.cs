using UnityEngine;

public class NeedAttack : MonoBehaviour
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
        // Only AI fighters react to this trigger; the human fighter attacks by tapping instead.
        if(other.gameObject.layer == 11 && SJGameCtrl.isStart && player.isOpponent){
            player.Attack();
            // Disabled until the swing resolves; Attack's timers or ThrowPlayer turn it back on.
            gameObject.SetActive(false);
        }
    }
}
