/*
 * Drives a walking character through a looping corridor and decides when the player reaches the
 * clear scene. Update reads the arrow keys (with Space to run), moves and faces the object, and
 * sets the animator's walk flag and playback speed. Crossing an edge teleports the object back to
 * x = -10. Each wrap either advances or zeroes the count, replaces the exit sign with
 * ExitPrefud[count] and calls SpawnAnomaly, which removes the previous scenery change and places a
 * new one. Once the object stands between x = 152 and 156, ClearScene is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    //キャラの名前から取ってくるためにGameObject型を使う。
    private GameObject player;
    /// <summary>
    /// The one sign currently shown; it is destroyed before each replacement so signs never pile
    /// up.
    /// </summary>
    private GameObject exitSign;
    /// <summary>
    /// The three props are created and destroyed together by SpawnAnomaly, so a non-null prop1
    /// stands for the whole set.
    /// </summary>
    private GameObject prop1;
    private GameObject prop2;
    private GameObject prop3;
    private GameObject homeobject;
    private GameObject scenePoster;
    private GameObject poster;

    //プレハブ
    public GameObject[] ExitPrefud;
    //土地プレハブ
    public GameObject[] posutarPrefud;
    public GameObject hsPrefud;
    public GameObject BGPrefud;

    private float moveSpeed = 5.0f;     //移動速度

    /// <summary>
    /// Index into ExitPrefud. It goes 0→1 on the first wrap and can climb to 9, so ExitPrefud needs
    /// at least ten entries.
    /// </summary>
    private int count;
    private Animator animator;
    /// <summary>
    /// Rerolled every frame in Update; SpawnAnomaly's parameter of the same name hides this field.
    /// </summary>
    private int dice;

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("TOKO");
        scenePoster = GameObject.Find("POSUTAR");
        Application.targetFrameRate = 60;
        animator = GetComponent<Animator>();
        
    }
    void SpawnAnomaly(int dice)
    {
        Vector2 playerPosition = player.transform.position;

        // Only one scenery kind is live at a time, so removing the flipped poster or the three props
        // is enough.
        if(poster)
        {
            Destroy(poster);
        }
         else if (prop1)
         {
            Destroy(prop1);
            Destroy(prop2);
            Destroy(prop3);
        }
        // Random.Range with ints excludes the upper bound, giving 0–6, so posutarPrefud needs at
        // least seven entries.
        int random = Random.Range(0, 7);
        Vector2 posterPosition = posutarPrefud[random].transform.position;
        Vector2 posterScale = posutarPrefud[random].transform.localScale;

        // Dice 1 leaves the scene unchanged after the cleanup above.
        if (dice == 1)
        {
            
            
        }
        else if (dice == 2)
        {
            poster = Instantiate(posutarPrefud[random], new Vector3(posterPosition.x, posterPosition.y, 0), Quaternion.identity);
            // Negating x mirrors the poster horizontally; dice 3 below negates y to flip it upside
            // down.
            poster.transform.localScale = new Vector2(-posterScale.x, posterScale.y);

        }
        else if (dice == 3)
        {
            poster = Instantiate(posutarPrefud[random], new Vector3(posterPosition.x, posterPosition.y, 0), Quaternion.identity);
            poster.transform.localScale = new Vector2(posterScale.x, -posterScale.y);

        }
        else if (dice == 4)
        {
            prop1 = Instantiate(hsPrefud, new Vector3(20, 1.9f, 0), Quaternion.identity);
            prop2 = Instantiate(hsPrefud, new Vector3(40, 1.9f, 0), Quaternion.identity);
            prop3 = Instantiate(hsPrefud, new Vector3(60, 1.9f, 0), Quaternion.identity);
        }
        else if (dice == 5)
        {
            prop1 = Instantiate(hsPrefud, new Vector3(20, 1.9f, 0), Quaternion.identity);
            prop2 = Instantiate(hsPrefud, new Vector3(40, 1.9f, 0), Quaternion.identity);
            prop3 = Instantiate(BGPrefud, new Vector3(60, 1.9f, 0), Quaternion.identity);
        }
        else if (dice == 6)
        {
            // Dice 6 sets this object's scale from the negated player position instead of a fixed
            // size.
            transform.localScale = new Vector3(-playerPosition.x, -playerPosition.y, 0);
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        float LR = 0.0f;
        float X = Input.GetAxis("Horizontal");

       
            // The Space combinations are tested first because a plain arrow test would also match
            // them. A scale x of +6 or -6 sets the facing, and movement uses the analog axis X,
            // not LR.
            if (Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.Space))
            {
            animator.SetBool("walkTrigger", true);
            LR = 6.0f;
                if (LR != 0.0f)
                {
                    moveSpeed = 15.0f;
                    transform.localScale = new Vector2(LR, 6.0f);
                    transform.position += new Vector3(X, 0, 0) * moveSpeed * Time.deltaTime;
                }
            }
            else if (Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.Space))
            {
                moveSpeed = 15.0f;
            animator.SetBool("walkTrigger", true);
            LR = -6.0f;
                if (LR != 0.0f)
                {
                    transform.localScale = new Vector2(LR, 6.0f);
                    transform.position += new Vector3(X, 0, 0) * moveSpeed * Time.deltaTime;
                }
            }
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                moveSpeed = 5.0f;
            animator.SetBool("walkTrigger", true);
            LR = 6.0f;
                if (LR != 0.0f)
                {
                    transform.localScale = new Vector2(LR,6.0f);
                    transform.position += new Vector3(X, 0, 0) * moveSpeed * Time.deltaTime;
                }
            }
            else if (Input.GetKey(KeyCode.LeftArrow))
            {
                moveSpeed = 5.0f;
            animator.SetBool("walkTrigger", true);
            LR =  -6.0f;
                if (LR != 0.0f)
                {
                    transform.localScale = new Vector2( LR, 6.0f);
                    transform.position += new Vector3(X, 0, 0) * moveSpeed * Time.deltaTime;
                }
            }
            else
            {
                moveSpeed = 5.0f;
            animator.SetBool("walkTrigger", false);
            }
            // Ties animation pace to movement: running gives 15 / 8 = 1.875, walking or idle gives
            // 5 / 8 = 0.625.
            animator.speed = moveSpeed / 8.0f;
        

        // Integer range 0–5, so dice < 2 holds about one time in three.
        dice = Random.Range(0, 6);
        Vector2 playerPosition = player.transform.position;
        
        // The first right-hand wrap always advances, from count 0 to 1, whatever the roll.
        if (playerPosition.x >= 70 && count < 1)
        {
            transform.position = new Vector3(-10,0.3f,0);
            if (exitSign)
            {
                Destroy(exitSign);
            }
            count++;
            exitSign = Instantiate(ExitPrefud[count], new Vector3(3, 4.5f, 0), Quaternion.identity);
            SpawnAnomaly(Random.Range(1, 6));
        }
        else if (playerPosition.x >= 70 && count < 9 && dice < 2)
        {
            transform.position = new Vector3(-10, 0.3f, 0);
            if (exitSign)
            {
                Destroy(exitSign);
            }
            count++;
            exitSign = Instantiate(ExitPrefud[count], new Vector3(3, 4.5f, 0), Quaternion.identity);
            SpawnAnomaly(Random.Range(1, 6));
        }
        else if (playerPosition.x >= 70 && count < 9 && dice >= 2)
        {
            transform.position = new Vector3(-10, 0.3f, 0);
            if (exitSign)
            {
                Destroy(exitSign);
            }
            // Subtracting count from itself sets it to 0, so the sign falls back to ExitPrefud[0]
            // and the next SpawnAnomaly roll is 1–4.
            count -= count;
            exitSign = Instantiate(ExitPrefud[count], new Vector3(3, 4.5f, 0), Quaternion.identity);
            SpawnAnomaly(Random.Range(1, 5));
        }
        else if (playerPosition.x <= -29 && count < 9 && dice >= 2)
        {
            transform.position = new Vector3(-10, 0.3f, 0);
            if (exitSign)
            {
                Destroy(exitSign);
            }
            count++;
            exitSign = Instantiate(ExitPrefud[count], new Vector3(3, 4.5f, 0), Quaternion.identity);
            SpawnAnomaly(Random.Range(1, 6));
        }
        else if (playerPosition.x <= -35)
        {
            transform.position = new Vector3(164, 0.3f, 0);
        }
        else if (playerPosition.x >= 152 && playerPosition.x <= 156)
        {
            SceneManager.LoadScene("ClearScene");
        }
        
    }
}
