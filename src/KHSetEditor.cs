/*
 * Holds inspector-set references to transforms, point components, per-language tag objects,
 * materials and ruler objects. It has no methods, so nothing in this class reads or changes these
 * fields.
 */
using UnityEngine;

public class KHSetEditor : MonoBehaviour {

    public int no;

    public Transform EXM;
    public Transform EXM_L;


    public Transform[] All;

    public KyungHyulPointB[] khp;

    public KyungHyulPointB[] tempKhp;

    public Transform JmsCA;

    public Transform jssCA;

    public GameObject aa;
    public GameObject bb;
    public GameObject cc;
    public GameObject dd, ee, ff, gg, hh;
    public GameObject[] TagKor;
    public GameObject[] TagEng;
    public GameObject[] TagChn;
    public CreateText CT;
    public Transform Original;
    public Transform New_Right;
    public Transform New_Left;

    public Material[] colors;

    public GameObject KorTagRoot;
    public GameObject EngTagRoot;
    public GameObject ChnTagRoot;

    /// <summary>
    /// The jms and jss rulers form two parallel groups of five that share the same suffixes.
    /// </summary>
    public GameObject jmsLiteHNRuler;
    public GameObject jmsLiteCARuler;
    public GameObject jmsLiteBRuler;
    public GameObject jmsLiteUERuler;
    public GameObject jmsLiteLERuler;

    public GameObject jssLiteHNRuler;
    public GameObject jssLiteCARuler;
    public GameObject jssLiteBRuler;
    public GameObject jssLiteUERuler;
    public GameObject jssLiteLERuler;

}
