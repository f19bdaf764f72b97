/// <summary>
/// Moves a spinning piece across the cube grid one cell at a time, destroying the cube in each cell
/// it reaches and, after enough cells, turning a cube into an ax. SetThisXY and SetDirection must
/// set the starting cell and direction before Start runs, because Start orients the sprite from
/// direction and Update reads the target cell from its first frame. Each Update spins the sprite
/// and checks whether the piece has reached the target cell along its moving axis. On arrival it
/// snaps to the cell, then either finishes there or destroys that cube and uses GetNextDirection to
/// pick the next cell. It then moves SPEED*deltaTime toward that cell. Grid X changes on up/down
/// moves and grid Y on left/right moves. Start reports PowerBirth and finishing reports
/// PowerDestroy to the GameEngine singleton.
/// </summary>
public class AxBulletScript : UnityEngine.MonoBehaviour
{
    public const int DIRECT_NONE = 0;
    public const int DIRECT_UP = 1;
    public const int DIRECT_DOWN = 2;
    public const int DIRECT_LFET = 3;
    public const int DIRECT_RIGHT = 4;

    private const int SPEED_ALPHA = 0;
    private const int MAGIC_NUM = 50;
    /// <summary>
    /// Cells that must be crossed before the piece may stop and become an ax.
    /// </summary>
    private const int AX_FLY_MIN_BLOCKS = 4;

    /// <summary>
    /// Spin rate of the sprite in degrees per second.
    /// </summary>
    private const int AX_ROTATE_SPEED = 800;

    /// <summary>
    /// Travel speed in local units per second; it also sets the arrival tolerance in Update.
    /// </summary>
    private int SPEED = 180;

    /// <summary>
    /// Number of cells crossed so far; it is compared with AX_FLY_MIN_BLOCKS.
    /// </summary>
    private int _axFlyBlocksNum = 0;

    /// <summary>
    /// Current movement as one of the DIRECT_ constants; it defaults to up.
    /// </summary>
    private int direction = 1;

    /// <summary>
    /// Grid coordinates of the cell the piece is heading to; GetNextDirection advances them by one.
    /// </summary>
    private int _axFlyingTargetX;

    private int _axFlyingTargetY;

    private UISprite _sprite = null;

    private int frameIndex = 0;

    UnityEngine.Vector3 origBodyScale;

    /// <summary>
    /// 下一个X和Y坐标
    /// </summary>
    private int _nextX;
    private int _nextY;


    /// <summary>
    /// Start this instance.
    /// </summary>
    protected void Start()
    {
        this._sprite = (this.transform.FindChild("CubePowerPiece").GetComponent(typeof(UISprite)) as UISprite);
        this.origBodyScale = this._sprite.transform.localScale;
        this._sprite.depth = 162;

        // Right is the sprite's default orientation; left turns it 180 degrees about Z, down 270,
        // and any other value (up or none) 90.
        if (this.direction == AxBulletScript.DIRECT_RIGHT) {
        } else if (this.direction == AxBulletScript.DIRECT_LFET) {
            this._sprite.transform.Rotate(new UnityEngine.Vector3(0, 0, 1), 180);
        } else if (this.direction == AxBulletScript.DIRECT_DOWN) {
            this._sprite.transform.Rotate(new UnityEngine.Vector3(0, 0, 1), 270);
        }
        else {
            this._sprite.transform.Rotate(new UnityEngine.Vector3(0, 0, 1), 90);
        }

        GameEngine.GetInstance().PowerBirth();
    }


    /**
	 * 是否可以到下一个点
	 * */
    private bool GoDirectionNext(int direction)
    {

        // Asks the engine about the neighbour of the current target cell: down is X-1, up X+1,
        // left Y-1, right Y+1; DIRECT_NONE or any other value returns false.
        switch (direction)
        {
            case AxBulletScript.DIRECT_DOWN:
                if (GameEngine.GetInstance().CanAxMoveToCube(this._axFlyingTargetX - 1, this._axFlyingTargetY))
                {
                    return true;
                }
                break;
            case AxBulletScript.DIRECT_UP:
                if (GameEngine.GetInstance().CanAxMoveToCube(this._axFlyingTargetX + 1, this._axFlyingTargetY))
                {
                    return true;
                }
                break;
            case AxBulletScript.DIRECT_LFET:
                if (GameEngine.GetInstance().CanAxMoveToCube(this._axFlyingTargetX, this._axFlyingTargetY - 1))
                {
                    return true;
                }
                break;
            case AxBulletScript.DIRECT_RIGHT:
                if (GameEngine.GetInstance().CanAxMoveToCube(this._axFlyingTargetX, this._axFlyingTargetY + 1))
                {
                    return true;
                }
                break;
        }
        return false;
    }
    /// <summary>
    /// Keeps the current direction if its neighbour is open; otherwise it tries the other
    /// directions starting from a random one and wrapping 4 back to 1. Example: current 4 blocked,
    /// random start 2: it tries 2, then 3, skips 4 as already marked, then tries 1.
    /// </summary>
    private void GetNextDirection(int currentDirection)
    {
        var newDirect = 0;
        // Indexed by direction constant 1 to 4; slot 0 matches DIRECT_NONE.
        bool[] tryDirections = new bool[] { false, false, false, false, false };


        if (this.GoDirectionNext(currentDirection))
        {
            newDirect = currentDirection;
        }
        else
        {
            tryDirections[currentDirection] = true;
            int newTryDirection = UnityEngine.Random.Range(1, 5);
            for (int i = 0; i < 4; i++)
            {
                if ((tryDirections[newTryDirection] == false) && this.GoDirectionNext(newTryDirection))
                {
                    newDirect = newTryDirection;
                    break;
                }
                else
                {
                    tryDirections[newTryDirection] = true;
                    newTryDirection = newTryDirection + 1;
                    if (newTryDirection > 4)
                    {
                        newTryDirection = 1;
                    }
                }
            }
        }


        // If no direction was found, newDirect stays 0 and both the target cell and direction are
        // left unchanged.
        switch (newDirect)
        {
            case AxBulletScript.DIRECT_DOWN:
                this._axFlyingTargetX--;
                this.direction = newDirect;
                break;
            case AxBulletScript.DIRECT_UP:
                this._axFlyingTargetX++;
                this.direction = newDirect;
                break;
            case AxBulletScript.DIRECT_LFET:
                this._axFlyingTargetY--;
                this.direction = newDirect;
                break;
            case AxBulletScript.DIRECT_RIGHT:
                this._axFlyingTargetY++;
                this.direction = newDirect;
                break;
        }
    }

    private void GoToNextAxPos()
    {
        this.GetNextDirection(this.direction);

    }


    /// <summary>
    /// Update this instance.
    /// </summary>
    protected void Update()
    {
        // rotate cross
        this._sprite.transform.Rotate(new UnityEngine.Vector3(0, 0, 1), AxBulletScript.AX_ROTATE_SPEED * UnityEngine.Time.deltaTime);

        // Position of the target cell, compared with localPosition, so both are taken in the same
        // local space.
        var currentTargetPosition = GameEngine.GetInstance().GetCubePosition(_axFlyingTargetX, _axFlyingTargetY);
        if (this.direction == AxBulletScript.DIRECT_LFET || this.direction == AxBulletScript.DIRECT_RIGHT)
        {
            // Arrival means being within one frame's travel on the moving axis, e.g. 180 * 0.016 ≈
            // 2.9 units, so the piece snaps to the cell instead of overshooting it.
            if (UnityEngine.Mathf.Abs(this.transform.localPosition.x - currentTargetPosition.x) < (SPEED * UnityEngine.Time.deltaTime))
            {
                this.transform.localPosition = new UnityEngine.Vector3(currentTargetPosition.x, currentTargetPosition.y, this.transform.localPosition.z);
                //获取下一个方向
                if (_axFlyBlocksNum >= AxBulletScript.AX_FLY_MIN_BLOCKS
                    && GameEngine.GetInstance().CanAxSetToCube(this._axFlyingTargetX, this._axFlyingTargetY)
                && this.direction != DIRECT_UP) {
                    // Finishes only after at least 4 crossed cells, when the engine allows an ax
                    // at this cell and the piece is not moving up; it returns at once so the piece
                    // does not move again this frame.
                    UnityEngine.Object.Destroy(this.gameObject);
                    GameEngine.GetInstance().PowerDestroy();
                    GameEngine.GetInstance().TryToChangeCubeToAx(this._axFlyingTargetX, this._axFlyingTargetY);
                    return;
                }
                // Otherwise it counts the cell, destroys its cube and retargets the next cell.
                this._axFlyBlocksNum++;
                GameEngine.GetInstance().DestroyCubeWithLastPosPowerDisappear(this._axFlyingTargetX, this._axFlyingTargetY);

                this.GoToNextAxPos();
            }
        }
        else if (this.direction == AxBulletScript.DIRECT_DOWN || this.direction == AxBulletScript.DIRECT_UP)
        {
            // Same arrival test on the vertical axis for up and down movement.
            if (UnityEngine.Mathf.Abs(this.transform.localPosition.y - currentTargetPosition.y) < (SPEED * UnityEngine.Time.deltaTime))
            {
                this.transform.localPosition = new UnityEngine.Vector3(currentTargetPosition.x, currentTargetPosition.y, this.transform.localPosition.z);
                //获取下一个方向

                if (_axFlyBlocksNum >= AxBulletScript.AX_FLY_MIN_BLOCKS
                    && GameEngine.GetInstance().CanAxSetToCube(this._axFlyingTargetX, this._axFlyingTargetY)
                && this.direction != DIRECT_UP) {
                    
                    // Same finish rule as the horizontal branch.
                    UnityEngine.Object.Destroy(this.gameObject);
                    GameEngine.GetInstance().PowerDestroy();
                    GameEngine.GetInstance().TryToChangeCubeToAx(this._axFlyingTargetX, this._axFlyingTargetY);
                    return;
                }
                this._axFlyBlocksNum++;

                GameEngine.GetInstance().DestroyCubeWithLastPosPowerDisappear(this._axFlyingTargetX, this._axFlyingTargetY);

                this.GoToNextAxPos();
            }

        }

        // Runs after any retargeting, so a new direction already applies in this frame; DIRECT_UP
        // raises localPosition.y while it raises grid X.
        switch (this.direction)
        {
            case AxBulletScript.DIRECT_UP:
                this.transform.localPosition = new UnityEngine.Vector3(this.transform.localPosition.x, this.transform.localPosition.y + SPEED * UnityEngine.Time.deltaTime, this.transform.localPosition.z);
                break;
            case AxBulletScript.DIRECT_DOWN:
                this.transform.localPosition = new UnityEngine.Vector3(this.transform.localPosition.x, this.transform.localPosition.y - SPEED * UnityEngine.Time.deltaTime, this.transform.localPosition.z);
                break;
            case AxBulletScript.DIRECT_LFET:
                this.transform.localPosition = new UnityEngine.Vector3(this.transform.localPosition.x - SPEED * UnityEngine.Time.deltaTime, this.transform.localPosition.y, this.transform.localPosition.z);
                break;
            case AxBulletScript.DIRECT_RIGHT:
                this.transform.localPosition = new UnityEngine.Vector3(this.transform.localPosition.x + SPEED * UnityEngine.Time.deltaTime, this.transform.localPosition.y, this.transform.localPosition.z);
                break;
        }
        this.frameIndex++;
    }

    /// <summary>
    /// Only useful before Start, which reads direction once to rotate the sprite.
    /// </summary>
    public void SetDirection(int direct)
    {
        this.direction = direct;
    }
    /// <summary>
    /// Sets the first target cell; call it before the first Update.
    /// </summary>
    public void SetThisXY(int xCo, int yCo)
    {
        this._axFlyingTargetX = xCo;
        this._axFlyingTargetY = yCo;
    }
}
