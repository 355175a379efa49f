/*
 * Ties a base's HP to the match result: once HP is zero or less, Update tells GameController that
 * the other side won. Initialize sets the side and chess code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseController : MonoBehaviour
{
    private HPManager hPManager;
    private bool isCold;
    int chessCode;

    void Start()
    {
        hPManager = GetComponent<HPManager>();
        StartCoroutine(MountInfo());
    }

    void Update()
    {
        if (hPManager.CurrentHP() <= 0)
        {
            // Runs every frame while HP stays at or below zero; GameEnd ignores calls after the
            // first.
            GameController.instance.GameEnd(!isCold);
        }
    }

    public int ChessCode()
    {
        return chessCode;
    }

    public void Initialize(bool cold, int codeForChess)
    {
        isCold = cold;
        chessCode = codeForChess;
    }

    IEnumerator MountInfo()
    {
        // One frame passes before maxHP is read from InfoKeeper by this object's tag.
        yield return 0;
        hPManager.SetMaxHP(InfoKeeper.instance.GetInfo(tag).maxHP);
        yield return 0;
    }
}
