/*
 * Empty component: Start and Update do nothing.
 */
using UnityEngine;

public class BallShopController : MonoBehaviour
{


    void Start()
    {

    }

    void Update()
    {

    }
}
