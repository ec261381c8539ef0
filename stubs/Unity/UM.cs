// Stands in for the UM analytics SDK component: outside code, nothing to do here.
using UnityEngine;

public class UM : MonoBehaviour
{
}
