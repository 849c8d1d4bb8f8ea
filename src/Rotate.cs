using UnityEngine;

public class Rotate : MonoBehaviour
{
    #region Variables

    public float Speed;
    #endregion

    #region Methods

    private void Update()
    {
        // Rotates about the local Y axis by Speed degrees a second, scaled by the frame's time, so
        // the spin is the same at any frame rate.
        transform.Rotate(new Vector3(0, 1, 0), Speed * Time.deltaTime);
    }
    #endregion
}
