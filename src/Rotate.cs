using UnityEngine;

public class Rotate : MonoBehaviour
{
    #region Variables

    public float Speed;
    #endregion

    #region Methods

    private void Update()
    {
        // Rotates about the local Y axis by Speed times the fixed timestep, in degrees, once per
        // rendered frame.
        transform.Rotate(new Vector3(0, 1, 0), Speed * Time.fixedDeltaTime);
    }
    #endregion
}
