/*
 * Component with no members; it adds no behaviour of its own to its object.
 */
using UnityEngine;

public class csKingBomb : MonoBehaviour
{
}
