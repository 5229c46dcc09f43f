/*
 * Moves the player on a grid by steering toward a separate pivot transform. Each frame the player
 * and its icon glide toward the pivot. Only when the player is within 0.05 units of it and time is
 * not frozen does input push the pivot one cell further. Each step first probes the target cell
 * for the block layer, and every accepted step calls GameManager.addScore. A portal next to or
 * under the player loads level 2 from level 1, or triggers a win in level 2; the label text
 * decides which.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public float speed;
    public Transform icon;
    public Transform hpivot;
    public LayerMask portal;
    public LayerMask block;
    public LayerMask water;
    public Transform breaker;
    public GameManager gameManager;
    public Text currentlvl; 

    
    
private void Start()
    {
        // Unparenting means the pivot does not move along with the player, so it can serve as a
        // fixed target for MoveTowards.
        hpivot.parent = null;
        transform.parent = null;
    }

    // Update is called once per frame
    void Update()
    {
        
        
        transform.position=Vector3.MoveTowards(transform.position, hpivot.position,speed*Time.deltaTime);
        icon.position = Vector3.MoveTowards(icon.position, hpivot.position, speed * Time.deltaTime);

        if (Vector3.Distance(transform.position,hpivot.position) <= 0.05f && Time.timeScale > 0)
        {
            // GetAxisRaw gives -1, 0 or 1 for keys, so this passes only on a full left or right
            // press.
            if (Mathf.Abs(Input.GetAxisRaw("Horizontal"))==1f)
            {



                // Checks a circle of radius 0.2 one unit ahead in the pressed direction; any block
                // collider there cancels the step.
                if (!Physics2D.OverlapCircle(transform.position + new Vector3(Input.GetAxisRaw("Horizontal"), 0f, 0f), .2f, block))
                {
                    gameManager.addScore();
                    if (currentlvl.text=="Level 1")
                    {
                        
                        hpivot.position += new Vector3(Input.GetAxisRaw("Horizontal") * 1.021f, 0f, 0f);
                    }

                    if (currentlvl.text == "Level 2")
                    {

                        hpivot.position += new Vector3(Input.GetAxisRaw("Horizontal") * 1.021f, 0f, 0f);
                    }
                }
                else
                {

                    Debug.Log("posicion invalida");

                }

            }

            if (Mathf.Abs(Input.GetAxisRaw("Vertical")) == 1f)
            {

                if (!Physics2D.OverlapCircle(transform.position + new Vector3( 0,Input.GetAxisRaw("Vertical"), 0f), .2f, block))
                {
                    gameManager.addScore();

                    if (currentlvl.text == "Level 1")
                    {

                        hpivot.position += new Vector3(0f, Input.GetAxisRaw("Vertical"), 0f);
                    }

                    if (currentlvl.text == "Level 2")
                    {

                        // Vertical steps are 1 unit in Level 1 but 1.021 in Level 2, while
                        // horizontal steps are 1.021 in both levels.
                        hpivot.position += new Vector3(0f, Input.GetAxisRaw("Vertical") * 1.021f, 0f);
                    }
                    
                }
                else
                {

                    Debug.Log("posicion invalida");

                }

            }

        

            // With no horizontal input the offset is zero, so this also detects a portal at the
            // player's own position.
            if (Physics2D.OverlapCircle(transform.position + new Vector3(Input.GetAxisRaw("Horizontal"), 0f, 0f), .2f, portal))
            {
                transform.position = Vector3.MoveTowards(transform.position, hpivot.position, speed * Time.deltaTime);
                if (currentlvl.text == "Level 1")
                {
                    gameManager.LoadLvl2();

                }else if(currentlvl.text == "Level 2")
                {
                    gameManager.PlayerWin();
                     
                }

                
            }

            if (Physics2D.OverlapCircle(transform.position + new Vector3(0, Input.GetAxisRaw("Vertical"), 0f), .2f, portal))
            {
                transform.position = Vector3.MoveTowards(transform.position, hpivot.position, speed * Time.deltaTime);
                if (currentlvl.text == "Level 1")
                {
                    gameManager.LoadLvl2();

                }
                else if (currentlvl.text == "Level 2")
                {
                    gameManager.PlayerWin();

                }
            }
            
          
        }





    }
}
