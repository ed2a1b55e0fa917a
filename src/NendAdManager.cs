/*
 * Empty MonoBehaviour; it defines no fields or methods.
 */
using UnityEngine;

public class NendAdManager : MonoBehaviour
{
}
