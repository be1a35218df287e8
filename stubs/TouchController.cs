// Stand-in for the on-screen touch stick asset, which can't be had here. The stick's axes are the
// stand-in Input's axes, which the host sets.
using UnityEngine;

public class TouchController : MonoBehaviour
{
    public float GetAxis(string name)
    {
        return Input.GetAxis(name);
    }
}
