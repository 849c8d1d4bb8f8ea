/*
 * Holds a public Money value only; its Start and Update do nothing.
 */
using UnityEngine;

public class Override : MonoBehaviour
{

    #region Variables
    public int Money;
    #endregion

    #region Methods
    private void Start()
    {

    }

    private void Update()
    {

    }
    #endregion
}
