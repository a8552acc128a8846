/*
 * Each frame turns this object about Z toward Player, keeping the last known position if Player is
 * missing.
 */
using UnityEngine;

public class BOOS_player_shoot : MonoBehaviour
{
    Quaternion rotation;

    public Vector2 direction1, direction2;
    public Transform Player;
    public LayerMask layer;
    public Camera cam;
    public Vector2 PL, TS;
    public float C, D;

    // Update is called once per frame
    void Update()
    {
        RotateToPlayer();
    }
    private void RotateToPlayer()
    {
        #region 旋转
        if (Player != null)
        {
            PL = Player.position;
        }

        // Absolute offsets keep the angle between 0 and 90 degrees; offsets of 3 and 4 give about
        // 53.1.
        C = Mathf.Abs(PL.x - TS.x);
        D = Mathf.Abs(PL.y - TS.y);
        float angle = Mathf.Atan2(D, C) * Mathf.Rad2Deg;
        rotation.eulerAngles = new Vector3(0, 0, angle);
        transform.rotation = rotation;

        #endregion
    }
}
