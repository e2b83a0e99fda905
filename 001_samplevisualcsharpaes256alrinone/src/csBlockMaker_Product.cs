/*
 * Keeps a stream of falling blocks coming from this producer, which sits under a parent holding a
 * csBlockMng. Start takes a starting block type from that shared manager. Update then fires
 * Product on a fixed delay while the block cap and game state allow it. Product picks one special
 * kind from the manager's static counters, and Create spawns the prefab, sizes it, gives it a push
 * and updates the manager's counts.
 */
using UnityEngine;

public class csBlockMaker_Product : MonoBehaviour {

    csBlockMng m_csBlockMng;

    const float DELAY_GAP = 0.3f;

    float m_Time_Gap;

    int m_nIdxBlockType;

    public static int m_nIdxBombBlockType;

    // Use this for initialization
    void Start()
    {
        m_csBlockMng = transform.parent.GetComponent<csBlockMng>();

        m_Time_Gap = 0;

        // Each producer takes the manager's current start type and moves it on one, so producers
        // created one after another begin on consecutive types.
        m_nIdxBlockType = m_csBlockMng.m_nIdxStartBlockType;

        m_csBlockMng.m_nIdxStartBlockType++;

        // Wraps once the index would reach MAX_BLOCK_TYPE, so start types cycle from 0 to
        // MAX_BLOCK_TYPE-1.
        if ( m_csBlockMng.m_nIdxStartBlockType + 1 > csCommon.MAX_BLOCK_TYPE )
        {
            m_csBlockMng.m_nIdxStartBlockType = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Production stops while the block total is at the cap, or once the game state has reached
        // GAME_TIMEOVER or any later value in the enum order.
        if ( ( m_csBlockMng.m_CntTotalBlock < csBalance.MAX_BLOCK_NUM ) && 
             ( csGameMng.m_GameState < csGameMng.GameState.GAME_TIMEOVER ) )
        {
            m_Time_Gap += Time.deltaTime;

            if ( m_Time_Gap > DELAY_GAP )
            {
                // Product resets m_Time_Gap, so a block is made about every DELAY_GAP seconds
                // rather than every frame.
                Product(m_csBlockMng.m_MaxProduct, m_nIdxBlockType, 1.0f, 0.05f);

                ++m_nIdxBlockType;

                // Same wrap as in Start: with MAX_BLOCK_TYPE 4, the types go 0,1,2,3,0.
                if ( m_nIdxBlockType + 1 > csCommon.MAX_BLOCK_TYPE )
                {
                    m_nIdxBlockType = 0;
                }
            }
        }
    }

    bool Product(int _nMaxProduct, int _nType, float _fDownY, float _fForcePower)
    {
        m_Time_Gap = 0;

        // Only one special kind is chosen, in priority order: same-block, then king bomb, then
        // bomb, then coin. The flags exclude each other, so at most one counter is lowered below.
        bool bIsSameBlock   = csBlockMng.m_nCntBlockSameBlock > 0;
        bool bIsKingBomb    = ( csBlockMng.m_nCntBlockKingBomb > 0 ) && ( bIsSameBlock == false );
        bool bIsBomb        = ( csBlockMng.m_nCntBlockBomb > 0 ) && ( bIsSameBlock == false ) && ( bIsKingBomb == false ) ;
        bool bIsCoin        = ( csBlockMng.m_nCntBlockCoin > 0 ) && ( bIsSameBlock == false ) && ( bIsKingBomb == false )  && ( bIsBomb == false );

        if ( bIsBomb == true )
        {
            // Bombs ignore the cycling type and all use the shared static bomb type.
            _nType = m_nIdxBombBlockType;
        }

        Create( _nType, transform.position+Vector3.down*_fDownY, _fForcePower, bIsCoin, bIsBomb, bIsSameBlock, bIsKingBomb );

        if ( bIsSameBlock == true )
        {
            --csBlockMng.m_nCntBlockSameBlock;
        }
        else if ( bIsKingBomb == true )
        {
            --csBlockMng.m_nCntBlockKingBomb;
        }
        else if ( bIsBomb == true )
        {
            --csBlockMng.m_nCntBlockBomb;
        }
        else if ( bIsCoin == true )
        {
            --csBlockMng.m_nCntBlockCoin;
        }

        ++m_csBlockMng.m_CntProduct;

        // Returns true on every _nMaxProduct-th call and restarts the count. With max 3, the
        // counts 1 and 2 return false, and 3 resets to 0 and returns true.
        if ( m_csBlockMng.m_CntProduct + 1 > _nMaxProduct )
        {
            m_csBlockMng.m_CntProduct = 0;
            return true;
        }

        return false;
    }

    void Create( int _nType, Vector3 _vtPos, float _fForcePower, bool _bIsGold, bool _bIsBomb, bool _bIsSameBlock, bool _bIsKingBomb )
    {
        GameObject objTmp = null;

        // The special flags choose the prefab array, indexed by block type. Coin blocks use the
        // plain array and get their flag through Init.
        if ( _bIsSameBlock == true )
        {
             objTmp = (GameObject)Instantiate(m_csBlockMng.m_pfAryItemSameBlock[_nType], _vtPos, Quaternion.identity);
             m_csBlockMng.m_BLOCK_NumSameBlock++;
        }
        else if ( _bIsKingBomb == true )
        {
            objTmp = (GameObject)Instantiate(m_csBlockMng.m_pfAryItemKingBombBlock[_nType], _vtPos, Quaternion.identity);
            m_csBlockMng.m_BLOCK_NumKingBomb++;
        }
        else if ( _bIsBomb == true )
        {
            objTmp = (GameObject)Instantiate(m_csBlockMng.m_pfAryBombBlock[_nType], _vtPos, Quaternion.identity);
            m_csBlockMng.m_BLOCK_NumBomb++;
        }
        else
        {
            objTmp = (GameObject)Instantiate(m_csBlockMng.m_pfAryBlock[_nType], _vtPos, Quaternion.identity);
        }

        float fBlockSize = 1.0f;

        // Random.Range with ints gives 0 to 99, so about 80% of blocks take the next size in that
        // type's rotation and the rest keep size 1.
        if ( Random.Range(0, 100) >= 20f )
        {
            fBlockSize = m_csBlockMng.m_fAryBlockSize[m_csBlockMng.m_nAryBlockSizeCnt[_nType]];
            // Each type has its own counter into the size table, wrapping modulo LEN_BLOCK_SIZES.
            m_csBlockMng.m_nAryBlockSizeCnt[_nType] = (++m_csBlockMng.m_nAryBlockSizeCnt[_nType])%m_csBlockMng.LEN_BLOCK_SIZES;
        }

        csBlock csBlock_Tmp = objTmp.GetComponent<csBlock>();
        csBlock_Tmp.Init(fBlockSize, _nType, _bIsBomb, _bIsGold, _bIsSameBlock, _bIsKingBomb);

        float fRandX = fBlockSize * 0.17f;
        float fRandY = fBlockSize * 0.954f;
        float fExplRadius = fBlockSize*0.6f;

        // The push point is placed above the block and to a randomly chosen side, with all offsets
        // and the radius scaled to the block size.
        Vector3 vtTmp = Vector3.right*((Random.Range(0, 100) < 50)?-fRandX:fRandX);

        objTmp.rigidbody.AddExplosionForce(_fForcePower, objTmp.transform.position+vtTmp+Vector3.up*fRandY, fExplRadius);

        ++m_csBlockMng.m_CntTotalBlock;
        ++csBlockMng.m_nAryBlockTypeCnt[_nType];
    }
}
