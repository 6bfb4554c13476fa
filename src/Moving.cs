/*
 * Drives the player body with the arrow or WASD keys. While a key is held, it sets that velocity
 * axis directly to plus or minus CalcSpeed, and it zeroes the axis when the key is released.
 */
using UnityEngine;

public class Moving : MonoBehaviour
{
    private Rigidbody2D rb;
    float moveSpeed = MAIN_VAR.CalcSpeed;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
	{
		// Read again every frame so that a speed change from a skill applies at once.
		moveSpeed = MAIN_VAR.CalcSpeed;
		////////////// UP ///////////////
		if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W)) {
            rb.velocity = new Vector2(rb.velocity.x, moveSpeed);
		}
		else if (Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.W)) {
            rb.velocity = new Vector2(rb.velocity.x, 0);
		}

		////////////// DOWN ///////////////
		if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S)) {
            rb.velocity = new Vector2(rb.velocity.x, -moveSpeed);
		}
		else if (Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.S)) {
            rb.velocity = new Vector2(rb.velocity.x, 0);
		}

		////////////// RIGHT ///////////////		
		if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)) {
            rb.velocity = new Vector2(moveSpeed, rb.velocity.y);
		} else if (Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.D)) {
            rb.velocity = new Vector2(0, rb.velocity.y);
		}

		////////////// LEFT ///////////////		
		if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)) {
            rb.velocity = new Vector2(-moveSpeed, rb.velocity.y);
		}
		else if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.A)) {
            rb.velocity = new Vector2(0, rb.velocity.y);
		}
    }

}
