/*
 * Drives one runner in a grab-and-throw arena. Opponents steer themselves in Update from the
 * heading OpponentAngle, while the main player acts through PlayerClick. Attack opens the
 * CheckAttack trigger briefly; a hit calls AttackSuccess, which parents the victim to AttackPoint.
 * The grabber then either throws the victim with ThrowPlayer, or the victim breaks free through
 * ZhengTuo, by timer or by clicks. Collisions on layer 12 eliminate a player, and layers 9 and 10
 * reset a thrown player. Timer keys carry GetInstanceID(), so each player's timers are separate.
 */
using UnityEngine;
using UnityEngine.UI;
public class SJPlayer : MonoBehaviour
{
    public enum PlayerState
    {
        Running,
        Attacking,
        haveMan,
        beAttack
    }

    /// <summary>
    /// Only opponents steer themselves in Update; the other player moves only through the calls
    /// made on it.
    /// </summary>
    public bool isOpponent;
    public Rigidbody PlayerRig;
    public Transform RoleTran;
    /// <summary>
    /// Static, so it is shared by all players. It rises only when an opponent grabbed by the main
    /// player touches layer 12.
    /// </summary>
    public static int mainPlayerKillcount = 0;
    public GameObject NeedAttack;
    public GameObject CheckAttack;
    public Collider m_collider;
    public Animator m_animator;
    public Transform midPoint;
    public Transform playerRoot;
    public Transform AttackPoint;
    public float midDis;
    /// <summary>
    /// Running can attack; Attacking waits for the attack window; haveMan is holding someone;
    /// beAttack is being held or is in flight after a throw.
    /// </summary>
    public PlayerState playerState;
    public Text nameText;
    public Material m_material;
    public float OpponentAngle;
    private Vector3 _dir;
    private bool needChangeDir;
    private bool changeDirCD;
    public Text hudunCount;
    private Vector3 contactPoint;
    public SJPlayer m_parent;
    public SJPlayer hitedPlayer;
    private float throwDis;
    private bool canThrow;
    public bool beAtteckByPlayer;
    /// <summary>
    /// Raised by clicks in ClickZhengzha and drained by the "kouqili" timer; reaching 100 triggers
    /// ZhengTuo.
    /// </summary>
    private int qili;
    // Use this for initialization
    public void Init(string _name, Color color)
    {
        playerState = PlayerState.Running;
        needChangeDir = false;
        // The heading is in radians, as Cos and Sin below read it.
        OpponentAngle = Random.Range(0, 360) * Mathf.Deg2Rad;
        nameText.text = _name;
        SkinnedMeshRenderer temp = GetComponentInChildren<SkinnedMeshRenderer>();
        // The material is copied, so setting the color changes only this player's renderer and not
        // the shared m_material.
        Material tempM = GameObject.Instantiate(m_material);
        tempM.SetColor("_Color", color);
        temp.material = tempM;
        // Only the non-opponent shows the hudunCount display.
        if(!isOpponent)
            SyncHuDun();
    }

    // Update is called once per frame
    void Update()
    {
        // Only opponents steer, and only while the round runs.
        if (isOpponent && SJGameCtrl.isStart && gameObject.activeInHierarchy)
        {
            // While carrying someone, the player runs straight away from midPoint at 3 units/s. It
            // throws once it is farther than throwDis (7 or 8) and canThrow has been set, 1 s
            // after the grab.
            if(hitedPlayer !=null)
            {
                _dir.x = transform.position.x - midPoint.position.x;
                _dir.z = transform.position.z- midPoint.position.z;
                _dir = _dir.normalized;
                // Atan2 keeps the quadrant, so the heading points outward on every side.
                OpponentAngle = Mathf.Atan2(_dir.z, _dir.x);
                
                _dir.x = Mathf.Cos(OpponentAngle);
                _dir.z = Mathf.Sin(OpponentAngle);
                PlayerRig.velocity = _dir * 3;
                // Vector3.Angle gives 0–180 with no sign, so the sign of x chooses the turn side.
                // For example, _dir (−1,0,0) gives 90 × −1 = −90° yaw.
                DateSetting.SetEulerAnglesY(RoleTran, Vector3.Angle(_dir, Vector3.forward) * (_dir.x < 0 ? -1 : 1));

                midDis = (transform.position - midPoint.position).magnitude;
                if(midDis > throwDis && canThrow && isOpponent)
                {
                    ThrowPlayer();
                }
                return;
            }



            // A held or thrown opponent does not steer; its velocity is left to physics or its
            // parent.
            if (playerState != PlayerState.beAttack)
            {
                // After hitting a wall, head roughly away from the contact point with up to ±45°
                // added to the angle.
                if (needChangeDir)
                {
                    needChangeDir = false;
                    _dir.x = transform.position.x - contactPoint.x;
                    _dir.z = transform.position.z - contactPoint.z;
                    _dir = _dir.normalized;
                    OpponentAngle = Mathf.Atan2(_dir.z, _dir.x);
                    OpponentAngle += Random.Range(-45, 45) * Mathf.Deg2Rad;
                }
                else
                {
                    if (!changeDirCD)
                    {
                          
                        // Random drift biased to negative turns: half the time −6° to 0, otherwise
                        // 0 to +2.7°. The cooldown timer limits it to once every 0.5–3 s.
                        OpponentAngle +=  0.3f * (Random.Range(0,100) < 50 ? Random.Range(-20, 0) : Random.Range(0, 10)) * Mathf.Deg2Rad;
                        changeDirCD = true;
                        // The key holds the instance ID, so each opponent's drift cooldown is
                        // separate.
                        TimerManager.AddTimer("ChangeCD" + GetInstanceID(), Random.Range(0.5f,3), (object[] args) =>
                        {
                            changeDirCD = false;
                        }, new object[0]);
                    }

                }


                _dir.x = Mathf.Cos(OpponentAngle);
                _dir.z = Mathf.Sin(OpponentAngle);
                PlayerRig.velocity = _dir * 3;
                DateSetting.SetEulerAnglesY(RoleTran, Vector3.Angle(_dir, Vector3.forward) * (_dir.x < 0 ? -1 : 1));
            }
            else
            {

            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Layer 10 contact only records the point; the turn away happens in the next Update.
        if(collision.gameObject.layer == 10){
            needChangeDir = true;
            contactPoint = collision.contacts[0].point;
        }
        if(collision.gameObject.layer == 12){
            // The main player being eliminated ends the round at once.
            if(!isOpponent){
                SJGameCtrl.isStart = false;
                SceneManager.instance.ChangeTo(SceneManager.SceneName.Finish, null);
                gameObject.SetActive(false);    
                // FreezePositionY is restored here because ThrowPlayer removed it for the flight.
                PlayerRig.constraints |= RigidbodyConstraints.FreezePositionY;
                DateSetting.SetPositionY(transform, 0);
                AudioManager.PlaySound(5);
            }
            else{
                gameObject.SetActive(false);                
                PlayerRig.constraints |= RigidbodyConstraints.FreezePositionY;
                DateSetting.SetPositionY(transform, 0);
                // beAtteckByPlayer was set in AttackSuccess to true only when the grabber was the
                // main player.
                if(beAtteckByPlayer){
                    mainPlayerKillcount++;
                    GameScene.instance.SyncKillCount();
                }
                AudioManager.PlaySound(4);

                // The round is won when this elimination brings the count of downed opponents to
                // nine.
                if(SJGameCtrl.ins.CheckSuccess()){
                    SceneManager.instance.ChangeTo(SceneManager.SceneName.Finish, null);
                    SJGameCtrl.isStart = false;
                    AudioManager.PlaySound(6);
                }
            }
        }

        if(collision.gameObject.layer == 9 || collision.gameObject.layer == 10){
            // A thrown player that lands on layer 9 or 10 is reset to the world origin and goes
            // back to Running, with its collider and NeedAttack turned back on.
            if(playerState == PlayerState.beAttack){
                m_collider.enabled = true;
                transform.position = Vector3.zero;
                transform.eulerAngles = Vector3.zero;        
                RoleTran.transform.eulerAngles = Vector3.zero;
                PlayerRig.velocity = Vector3.zero;
                PlayerRig.constraints |= RigidbodyConstraints.FreezePositionY;
                NeedAttack.SetActive(true);
                playerState = PlayerState.Running;
                m_animator.SetBool("Up", false);
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
    }

    public void destoryAtttack(){
        
    }

    /// <summary>
    /// Attacks start only from Running. After 0.2 s the CheckAttack trigger turns on for 0.1 s; if
    /// nothing is caught, the close timer plays "hitfailure" and returns to Running. Destroying the
    /// keyed timers before adding them keeps only one pending attack per player.
    /// </summary>
    public void Attack()
    {
        if(playerState != PlayerState.Running){
            return;
        }
        playerState = PlayerState.Attacking;
        TimerManager.Destroy("delayerAttack" + GetInstanceID());
        TimerManager.AddDelayTimer("delayerAttack"+ GetInstanceID(), 0.2f, (object[] args) =>
        {
            CheckAttack.SetActive(true);
            TimerManager.Destroy("delayerAttackClose" + GetInstanceID());
            TimerManager.AddDelayTimer("delayerAttackClose"+ GetInstanceID(), 0.1f, (object[] args2) =>
            {
                CheckAttack.SetActive(false);
                NeedAttack.SetActive(true);
                m_animator.SetTrigger("hitfailure");
                playerState = PlayerState.Running;
            });
        });

        m_animator.SetTrigger("hit");
    }

    /// <summary>
    /// Called on a victim when it is grabbed, so its own pending attack window cannot open or close
    /// while it is held.
    /// </summary>
    public void BreakAttack()
    {
        CheckAttack.SetActive(false);
        TimerManager.Destroy("delayerAttack" + GetInstanceID());
        TimerManager.Destroy("delayerAttackClose" + GetInstanceID());
    }

    public void AttackSuccess(SJPlayer player)
    {
        // Random.Range(0, 2) returns 0 or 1, so half of all hits do nothing; the hit sound plays
        // only on the other half.
        if(Random.Range(0, 2) == 0){
            return;
        }
        AudioManager.PlaySound(3);
        // A grab needs a grabber that is not held and a victim that is neither held nor holding
        // someone.
        if (playerState != PlayerState.beAttack && player.playerState != PlayerState.beAttack && player.playerState != PlayerState.haveMan)
        {
            if(!player.isOpponent){
                // A non-opponent victim with a positive stored hudunCount spends one, which is
                // saved in PlayerPrefs, and escapes the grab.
                int hudunCount = PlayerPrefs.GetInt("hudunCount", 0);
                if(hudunCount > 0){
                    hudunCount--;
                    PlayerPrefs.SetInt("hudunCount", hudunCount);
                    player.SyncHuDun();
                    return;
                }
            }
            // Cancelling the close timer stops the failure path from resetting this grabber to
            // Running after the grab.
            TimerManager.Destroy("delayerAttackClose" + GetInstanceID());
            canThrow = false;
            hitedPlayer = player;
            hitedPlayer.beAtteckByPlayer = !isOpponent;
            hitedPlayer.PlayerRig.velocity = Vector3.zero;
            hitedPlayer.m_animator.SetBool("Up", true);
            hitedPlayer.transform.SetParent(AttackPoint, true);
            hitedPlayer.m_parent = this;
            hitedPlayer.BreakAttack();
            // The victim's collider stays off while it is carried, so it does not collide with the
            // grabber.
            hitedPlayer.m_collider.enabled = false;
            if(!hitedPlayer.isOpponent){
                hitedPlayer.qili = 0;
                // Only a non-opponent victim gets the qili bar, which is its way to break free by
                // clicking.
                GameScene.instance.qiliRoot.SetActive(true);
            }

            // Removes any collider-reopen timer left from an earlier throw of this victim, so its
            // collider stays off while held.
            TimerManager.Destroy("waitm_colliderOpen" + hitedPlayer.GetInstanceID());

            CheckAttack.SetActive(false);
            m_animator.SetTrigger("hitsuccess");
            playerState = PlayerState.haveMan;
            player.PlayerRig.isKinematic = true;
            player.playerState = PlayerState.beAttack;
            player.PlayerRig.velocity = Vector3.zero;
            // The int overload of Random.Range excludes 9, so the throw distance is 7 or 8.
            throwDis = Random.Range(7,9);


            hitedPlayer.transform.localPosition = Vector3.zero;    
            hitedPlayer.transform.eulerAngles = Vector3.zero;

            TimerManager.AddDelayTimer("WaitThrow" + GetInstanceID(), 1, (object[] args) =>
            {
                canThrow = true;
            });
            // An opponent victim breaks free after 0.5–3 s, but only if this grabber still holds
            // it. If it was thrown first, ThrowPlayer removes this timer.
            TimerManager.AddDelayTimer("waitzhengtuo" + player.GetInstanceID(), Random.Range(0.5f,3), (object[] args)=>{
                if (hitedPlayer == player && hitedPlayer.isOpponent)
                {
                    hitedPlayer.ZhengTuo();
                }
            });
        }
    }

    /// <summary>
    /// Needs hitedPlayer to be set. The throw follows the thrower's current heading with y = 1, and
    /// a force of 400 sends the victim up and outward.
    /// </summary>
    public void ThrowPlayer()
    {
        _dir.x = Mathf.Cos(OpponentAngle);
        _dir.z = Mathf.Sin(OpponentAngle);
        _dir.y = 1;
        hitedPlayer.PlayerRig.isKinematic = false;
        if(!hitedPlayer.isOpponent){
            hitedPlayer.qili = 0;
            TimerManager.Destroy("kouqili");
            GameScene.instance.qiliRoot.SetActive(false);
        }
        // FreezePositionY is removed so the victim can rise; the landing or elimination handler
        // adds it back.
        hitedPlayer.PlayerRig.constraints -= RigidbodyConstraints.FreezePositionY;
        TimerManager.Destroy("waitzhengtuo" + hitedPlayer.GetInstanceID());
        // temp keeps the victim for the timer, because hitedPlayer is cleared below before the
        // timer fires.
        SJPlayer temp = hitedPlayer;
        TimerManager.AddDelayTimer("waitm_colliderOpen" + hitedPlayer.GetInstanceID(),0.1f,
        (object[] args)=>{
            temp.m_collider.enabled = true;
            temp = null;
        });
        hitedPlayer.transform.SetParent(playerRoot,true);
        hitedPlayer.PlayerRig.AddForce(_dir * 400);
       
        hitedPlayer.m_parent = null;
        hitedPlayer = null;     
        m_animator.SetTrigger("throw");
        playerState = PlayerState.Running;
        NeedAttack.SetActive(true);
    }

    /// <summary>
    /// Works only while this player is still held (m_parent set and still holding). It puts this
    /// player back on the ground under playerRoot and returns the grabber to Running.
    /// </summary>
    public void ZhengTuo()
    {
        if (m_parent != null && m_parent.hitedPlayer != null)
        {
            OpponentAngle = Random.Range(0, 360) * Mathf.Deg2Rad;
            if(!isOpponent){
                TimerManager.Destroy("kouqili");
                GameScene.instance.qiliRoot.SetActive(false);
            }
            transform.SetParent(playerRoot, true);
            PlayerRig.isKinematic = false;
            transform.eulerAngles = Vector3.zero;   
            m_collider.enabled = true;     
            PlayerRig.constraints |= RigidbodyConstraints.FreezePositionY;      
            playerState = PlayerState.Running;
            DateSetting.SetPositionY(transform, 0);
            // A victim that breaks free more than 9 units from midPoint is moved back to the world
            // origin.
            if((transform.position - midPoint.position).magnitude > 9){
                transform.position = Vector3.zero;
                transform.eulerAngles = Vector3.zero;        
                RoleTran.transform.eulerAngles = Vector3.zero;
                PlayerRig.velocity = Vector3.zero;
            }
            
            m_parent.playerState = PlayerState.Running;
            m_parent.m_animator.SetTrigger("zhengtuo");
            m_parent.NeedAttack.SetActive(true);
            NeedAttack.SetActive(true);
            m_animator.SetBool("Up", false);
            m_parent.hitedPlayer = null;
            m_parent = null;
        }
    }

    /// <summary>
    /// Maps one input to the action for the current state; clicks during Attacking are ignored.
    /// </summary>
    public void PlayerClick()
    {
        if(playerState == PlayerState.Running){
            Attack();
        }
        else if(playerState == PlayerState.haveMan){
            ThrowPlayer();
        }
        else if(playerState == PlayerState.beAttack){
            ClickZhengzha();
        }
    }

    public void ClickZhengzha()
    {
        // Clicks count only while the qili bar is shown, which AttackSuccess does for a
        // non-opponent victim.
        if(!GameScene.instance.qiliRoot.activeInHierarchy){
            return;
        } 
        // Each click adds 10–29. For example, four clicks of 25 reach 100 and break free, unless
        // the drain wins first.
        qili += Random.Range(10, 30);
        if(qili >= 100){
            TimerManager.Destroy("kouqili");
            GameScene.instance.SetQilivalue(qili);            
            ZhengTuo();
            qili = 0;
        }
        GameScene.instance.SetQilivalue(qili);
        if(TimerManager.IsHaveTimer("kouqili")){
            
        }
        else{
            // The drain subtracts 1 every 0.05 s, which is 20 per second, and stops at 0. The
            // IsHaveTimer check makes sure only one drain runs.
            TimerManager.AddTimerRepeat("kouqili", 0.05f, (object[] args)=>{
                qili--;
                GameScene.instance.SetQilivalue(qili);
                if(qili <= 0){
                    TimerManager.Destroy("kouqili");
                }
                GameScene.instance.SetQilivalue(qili);
            });
        }
    }

    /// <summary>
    /// Shows the stored count as "X" plus the number and hides the display's parent when the count
    /// is 0.
    /// </summary>
    public void SyncHuDun(){
        int count = PlayerPrefs.GetInt("hudunCount", 0);
        hudunCount.text = "X" + count;
        this.hudunCount.transform.parent.gameObject.SetActive(count != 0);
    }
}
