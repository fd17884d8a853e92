/*
 * Drives a three-column runner character through a CharacterController on each frame. Update
 * collects touch, mouse and keyboard input into four swipe flags that last one frame. When not
 * bending, it turns them into a forward step plus a timed sideways column change; while
 * StaticVariables.bending is set, it jumps straight to a shared target position and rotation
 * instead. It then adds vertical motion from jumping, gravity or the climb into flying, and
 * applies everything with one Move call. Much state is shared through StaticVariables: the current
 * column, speed, and the gameOver, alive, flying and ascending flags.
 */
using UnityEngine;

public class CharacterMovement : MonoBehaviour {
    public Animator charAnimator;

    CharacterController charCont;

    /// <summary>
    /// Displacement handed to charCont.Move for the current frame. Update rebuilds it each frame
    /// from world-space target, forward speed and vertical velocity.
    /// </summary>
    Vector3 nextPosition = Vector3.forward;
    /// <summary>
    /// Only y is used: vertical velocity in units per second. Gravity lowers it each frame, and it
    /// is multiplied by deltaTime to give that frame's vertical step.
    /// </summary>
    Vector3 jumpPosition = Vector3.zero;

    /// <summary>
    /// movingHorizontal stays true while a column shift is under way, and horiDistanceTraveled
    /// accumulates toward StaticVariables.columnDistance. Exactly one of movingLeft and movingRight
    /// is set during a shift.
    /// </summary>
    bool movingHorizontal;
    bool movingLeft;
    bool movingRight;
    float horiDistanceTraveled;

    /// <summary>
    /// slidingDuration counts down the seconds left in the current slide while sliding is true.
    /// </summary>
    bool sliding;
    float slidingDuration;

    /// <summary>
    /// Per-second rates for the climb to flying, set by StartNewAscending and read while
    /// StaticVariables.ascending is true.
    /// </summary>
    float ascendSpeedRate;
    float heightRate;

    #region Swipe variables
    Vector2 startPosition;
    Vector2 endPosition;
    /// <summary>
    /// Set by input and read later in the same Update. ResetSwipe at the end of every non-game-over
    /// frame clears them, so an action that cannot happen yet (a jump in mid-air) is dropped rather
    /// than buffered.
    /// </summary>
    bool swipeLeft;
    bool swipeRight;
    bool swipeUp;
    bool swipeDown;
    #endregion

    #region MonoBehaviour
    void Awake() {
        charCont = GetComponent<CharacterController>();
    }

    void Update() {
        // After game over, a dead character keeps falling under gravity with no forward motion,
        // while a living one stops moving entirely.
        if (StaticVariables.gameOver) {
            if (!StaticVariables.alive) {
                // Zeroing x and z leaves only the vertical fall in this frame's Move.
                nextPosition = Vector3.zero;
                jumpPosition.y -= StaticVariables.gravity * Time.deltaTime;
                nextPosition.y = jumpPosition.y * Time.deltaTime;
                charCont.Move(nextPosition);
            }
            else {
                return;
            }
        }
        else {
            #region Touch input
            // Only the first touch is read. Began records the start and clears old flags, Moved
            // tracks the finger, and Ended classifies the gesture.
            if(Input.touches.Length > 0) {
                Touch characterTouch = Input.touches[0];
                switch (characterTouch.phase) {
                    case TouchPhase.Began:
                        startPosition = characterTouch.position;
                        endPosition = characterTouch.position;
                        ResetSwipe();
                        break;

                    case TouchPhase.Moved:
                        endPosition = characterTouch.position;
                        break;

                    case TouchPhase.Ended:
                        endPosition = characterTouch.position;
                        DetermineSwipe();
                        break;

                    default:
                        break;
                }
            }
            #endregion
            //checks for mouse input
            #region MouseInput
            if (Input.GetMouseButtonDown(0)) {
                // Mouse press and release reuse the same start and end fields as touch, so a
                // click-drag acts as a swipe.
                startPosition = Input.mousePosition;
                ResetSwipe();
            }

            if (Input.GetMouseButtonUp(0)) {
                endPosition = Input.mousePosition;
                DetermineSwipe();
            }
            #endregion

            // GetAxisRaw stays at -1 or 1 for as long as the key is held. A held key therefore
            // requests a new column shift on every frame, and another shift starts as soon as the
            // current one finishes.
            if(Input.GetAxisRaw("Horizontal") == -1) {
                swipeLeft = true;
            }
            if (Input.GetAxisRaw("Horizontal") == 1) {
                swipeRight = true;
            }

            if(Input.GetButtonDown("Jump") || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) {
                swipeUp = true;
            }
            if(Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow)) {
                swipeDown = true;
            }

            // Forward motion runs along local z at characterSpeed units per second. For example,
            // speed 10 and deltaTime 0.02 give a z step of 0.2. Sideways distance is added after
            // this scaling, so it is not multiplied by speed.
            if (!StaticVariables.bending){//Not bending
                nextPosition.x = 0f;
                nextPosition.z = 1f;
                nextPosition *= StaticVariables.characterSpeed * Time.deltaTime;
                //Horizontal movement--------------------------------

                if (swipeLeft) {
                    // A left move is accepted only from Middle or Right and only when no shift is
                    // in progress. A swipe during a shift is discarded, because the flag is
                    // cleared below either way.
                    if (StaticVariables.currentColumn == ColumnPosition.Middle || StaticVariables.currentColumn == ColumnPosition.Right) {
                        if (!movingHorizontal) {
                            horiDistanceTraveled = 0f;
                            movingHorizontal = true;
                            movingLeft = true;
                            // The shared column changes when the shift starts, not when it ends.
                            ChangePositionInfo(MoveDirection.Left);
                        }
                    }
                    swipeLeft = false;
                }
                if (swipeRight) {
                    if (StaticVariables.currentColumn == ColumnPosition.Middle || StaticVariables.currentColumn == ColumnPosition.Left) {
                        if (!movingHorizontal) {
                            horiDistanceTraveled = 0f;
                            movingHorizontal = true;
                            movingRight = true;
                            ChangePositionInfo(MoveDirection.Right);
                        }
                    }
                    swipeRight = false;
                }
                if (movingHorizontal) {
                    // Each frame moves changeColumnSpeedPerSecond × deltaTime, and the step that
                    // overshoots is trimmed so the total equals columnDistance. With distance 3
                    // and steps of 1.2, the moves are 1.2, 1.2, then 3.6 − 3 = 0.6 is removed,
                    // leaving 0.6. On the next frame 3.6 > 3, so the shift ends.
                    if (horiDistanceTraveled <= StaticVariables.columnDistance) {
                        float moveDist = StaticVariables.changeColumnSpeedPerSecond * Time.deltaTime;
                        horiDistanceTraveled += moveDist;
                        if(horiDistanceTraveled > StaticVariables.columnDistance)
                            moveDist -= (horiDistanceTraveled - StaticVariables.columnDistance);
                        if (movingLeft) {
                            nextPosition.x -= moveDist;
                        }
                        if (movingRight) {
                            nextPosition.x += moveDist;
                        }
                    }
                    else {
                        movingHorizontal = false;
                        movingLeft = false;
                        movingRight = false;
                    }
                }
                // Converts the local forward and sideways step into world space, so the run
                // follows the character's current facing.
                nextPosition = transform.TransformDirection(nextPosition);
            }
            else {//Bending
                // While bending, any column shift is cancelled. The character is sent straight to
                // StaticVariables.nextPosition, since the displacement is target minus current
                // position and is not scaled by time, and it takes on the shared rotation.
                horiDistanceTraveled = 0f;
                movingHorizontal = false;
                movingLeft = false;
                movingRight = false;
                nextPosition = StaticVariables.nextPosition - transform.position;
                transform.rotation = StaticVariables.nextRotation;
            }

            //Vertical movement--------------------------------
            if (!StaticVariables.flying && !StaticVariables.ascending) {
                if (charCont.isGrounded) {
                    if (swipeUp) {
                        if(!sliding) {
                            jumpPosition.y = StaticVariables.jumpSpeed;
                            charAnimator.SetBool("Jumping", true);
                            swipeUp = false;
                        }
                        
                    }
                }
                jumpPosition.y -= StaticVariables.gravity * Time.deltaTime;
                nextPosition.y = jumpPosition.y * Time.deltaTime;
            }

            // During the climb, speed rises by ascendSpeedRate per second and height by heightRate
            // per second. Once speed reaches flyingSpeed, the character switches to flying, snaps
            // to yFlyingPosition and holds speed at exactly flyingSpeed.
            if (StaticVariables.ascending) {
                StaticVariables.characterSpeed += ascendSpeedRate * Time.deltaTime;
                nextPosition.y = heightRate * Time.deltaTime;
                if (StaticVariables.characterSpeed >= StaticVariables.flyingSpeed) {
                    StaticVariables.ascending = false;
                    StaticVariables.flying = true;
                    nextPosition.y = 0f;
                    transform.position = new Vector3(transform.position.x, StaticVariables.yFlyingPosition, transform.position.z);
                    StaticVariables.characterSpeed = StaticVariables.flyingSpeed;
                }
            }

            // All horizontal, bending and vertical motion for the frame goes through this single
            // Move, and isGrounded below reflects its result.
            charCont.Move(nextPosition);

            if (charCont.isGrounded) {
                charAnimator.SetBool("Jumping", false);
            }

            // A slide starts only on the ground and when not already sliding. It lowers the
            // controller height by deltaHeight and its center by deltaCenterY. These changes are
            // undone exactly once when the timer runs out, so the two edits must stay paired.
            if(charCont.isGrounded) {
                if (swipeDown) {
                    if (!sliding) {
                        slidingDuration = StaticVariables.slidingTime;
                        charCont.height -= StaticVariables.deltaHeight;
                        charCont.center -= new Vector3(0, StaticVariables.deltaCenterY, 0);
                        sliding = true;
                        charAnimator.SetBool("Sliding", true);
                        swipeDown = false;
                    }
                }
            }
            if (sliding) {
                slidingDuration -= Time.deltaTime;
                if (slidingDuration <= 0) {
                    sliding = false;
                    charCont.height += StaticVariables.deltaHeight;
                    charCont.center += new Vector3(0, StaticVariables.deltaCenterY, 0);
                    charAnimator.SetBool("Sliding", false);
                }
            }

            // Clears every swipe flag so no input carries into the next frame.
            ResetSwipe();
        }
    }
    #endregion

    #region Swipe Movement
    void ResetSwipe() {
        swipeUp = swipeDown = swipeLeft = swipeRight = false;
    }

    /// <summary>
    /// Classifies a gesture by its dominant axis once either axis moves at least minSwipeDistance;
    /// a tie counts as horizontal. Example: start (100,100), end (160,130), minimum 50: |60| ≥ 50
    /// and 60 ≥ 30, so the result is a right swipe.
    /// </summary>
    void DetermineSwipe() {
        // A start of exactly (0,0) is replaced by the end point, which gives zero distance and so
        // no swipe.
        if (startPosition == Vector2.zero) {
            startPosition = endPosition;
        }
        float xDistance = endPosition.x - startPosition.x;
        float yDistance = endPosition.y - startPosition.y;

        if (Mathf.Abs(xDistance) >= StaticVariables.minSwipeDistance || Mathf.Abs(yDistance) >= StaticVariables.minSwipeDistance) {
            if (Mathf.Abs(xDistance) >= Mathf.Abs(yDistance)) {
                if (Mathf.Sign(xDistance) >= 0) {
                    swipeRight = true;
                }
                else {
                    swipeLeft = true;
                }
            }
            else {
                if (Mathf.Sign(yDistance) >= 0) {
                    swipeUp = true;
                }
                else {
                    swipeDown = true;
                }
            }
        }
        
    }
    #endregion

    //Use this for linear movement, assign ascendSpeedRate and heightRate before running character's controller will ascend to flying mode
    public void StartNewAscending() {
        // Dividing by ascedingTime (1 s) sets the length of the climb. Vertical speed is reset so any
        // jump or fall in progress does not add to the climb.
        ascendSpeedRate = (StaticVariables.flyingSpeed - StaticVariables.characterWalkingSpeed) / StaticVariables.ascedingTime;
        // Covers the remaining height in ascedingTime seconds. Example: y 1, flying height 11,
        // time 2 gives 5 units per second.
        heightRate = (StaticVariables.yFlyingPosition - transform.position.y) / StaticVariables.ascedingTime;
        jumpPosition.y = 0;
        // Update applies the climb from the next frame on.
        StaticVariables.ascending = true;
    }

    /// <summary>
    /// Returns true if a ray cast straight down from the pivot hits any collider within
    /// landingRayCastHeight.
    /// </summary>
    bool DetectGround() {
        return Physics.Raycast(transform.position, Vector3.down, StaticVariables.landingRayCastHeight);
    }

    /// <summary>
    /// Moves the shared column one step in the given direction and leaves it unchanged at an edge.
    /// The newPositionSet flag prevents a double step: moving right from Left, the second check
    /// would otherwise see Middle and go on to Right.
    /// </summary>
    void ChangePositionInfo(MoveDirection moveDirection) {
        bool newPositionSet = false;
        if (moveDirection == MoveDirection.Left) {
            if (StaticVariables.currentColumn == ColumnPosition.Middle && !newPositionSet) {
                StaticVariables.currentColumn = ColumnPosition.Left;
                newPositionSet = true;
            }
            if (StaticVariables.currentColumn == ColumnPosition.Right && !newPositionSet) {
                StaticVariables.currentColumn = ColumnPosition.Middle;
                newPositionSet = true;
            }
        }
        if (moveDirection == MoveDirection.Right) {
            if (StaticVariables.currentColumn == ColumnPosition.Left && !newPositionSet) {
                StaticVariables.currentColumn = ColumnPosition.Middle;
                newPositionSet = true;
            }
            if (StaticVariables.currentColumn == ColumnPosition.Middle && !newPositionSet) {
                StaticVariables.currentColumn = ColumnPosition.Right;
                newPositionSet = true;
            }
        }
    }
}
