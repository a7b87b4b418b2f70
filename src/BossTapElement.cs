/*
 * Moves a tap marker down the screen at Speed each frame until IsStop is set. TakeDamage with the
 * matching side turns it green, sends it off sideways at twenty times its speed and destroys it
 * after two seconds. A wrong side turns it red. Any trigger contact also turns it red and raises
 * the static OnCollisionBottom event.
 */
using System;
using UnityEngine;

public class BossTapElement : MonoBehaviour
{

    #region Const variable

    /// <summary>
    /// An empty default handler lets the event be raised with no subscriber.
    /// </summary>
    public static event Action OnCollisionBottom = () => {  };

    public static readonly Color NORMAL_COLOR = Color.white;
    public static readonly Color CORRECT_COLOR = Color.green;
    public static readonly Color FAIL_COLOR = Color.red;

    private Vector3 direction = Vector3.down;
    #endregion


    #region Member variables
    private SpriteRenderer render;
    public bool IsStop;
    private int side;
    #endregion


    #region Public & Protected function
    #endregion


    #region Properties (Field)
    public float Speed {
        get;
        set;
    }

    public int Side {
        get {
            return side;
        }
        set {
            side = value;
            // GetComponent is called here, rather than the render field being used, so Side can be
            // set whether or not Awake has run. Side 1 flips the sprite.
            GetComponent<SpriteRenderer>().flipX = side == 1;
        }
    }

    private Transform mTransform;
    #endregion


    #region MonoBehaviour function
    void Awake() {
        render = GetComponent<SpriteRenderer>();
        mTransform = transform;
    }

    // Update is called once per frame
    void Update() {
        if (IsStop)
            return;

        // Movement is scaled by frame time, so Speed is measured in units per second along
        // direction.
        transform.Translate(direction * Speed * Time.deltaTime);
    }

    #endregion


    #region Void function
    public void TakeDamage(int side) {
        if (Side == side) {
            render.color = CORRECT_COLOR;
            Destroy(gameObject, 2f);

            Vector3 direction = Side == -1 ? Vector3.left : Vector3.right;
            // For example, a speed of 3 becomes 60, which sends the marker off to the side it
            // matched.
            Speed *= 20;
            this.direction = direction;            
        }
        else {
            render.color = FAIL_COLOR;
        }
    }

    private void OnTriggerEnter2D(Collider2D col) {
        render.color = FAIL_COLOR;

        OnCollisionBottom();
    }

    #endregion


    #region Bool function
    #endregion


    #region Protected & Private function
    #endregion
}
