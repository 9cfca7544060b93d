/*
 * Inspector data holder with no methods: two arrays of point components plus parallel arrays of
 * positions, Euler angles, floats, names and integers.
 */
using UnityEngine;

public class WaypointEditor : MonoBehaviour
{
    public int no;
    public GameObject Old;
    public GameObject New;

    public GameObject KRbtn;

    public CreateText CT;

    public Transform tr;
    public KyungHyulPointB[] khp;
    public KyungHyulPointB[] tempKhp;

    public Vector3[] pof;
    public Vector3[] eul;
    public float[] Fo;
    public string[] KrName;
    public int[] Noo;
}
