/*
 * Records soldier entries, each a piece type, an owning commander id and a board position, and
 * filters them by commander. Callers fill the public soldiers list directly; the constructor only
 * creates it empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleSnapshot
{
    #region Properties

    public BattleSnapshot()
    {
        soldiers = new List<SoldierInfo>();
    }

    public List<SoldierInfo> soldiers { get; private set; }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Returns a new list, so callers can change it without touching the snapshot. Entries whose
    /// boardCoordinates is null are left out even when their commander id matches.
    /// </summary>
    public List<SoldierInfo> GetSoldiersForCommander(int id)
    {
        List<SoldierInfo> soldiersForCommander = new List<SoldierInfo>();
        for (int i = 0; i < soldiers.Count; i++)
        {
            if (soldiers[i].boardCoordinates == null)
            {
                // this piece has not moved yet
            }
            else if (soldiers[i].commanderId == id)
            {
                soldiersForCommander.Add(soldiers[i]);
            }
        }

        return soldiersForCommander;
    }

    #endregion Methods

    #region subclasses

    public struct SoldierInfo
    {
        #region Properties
        
        public BoardCoordinates boardCoordinates;
        public EChessPieceType pieceType;
        public int commanderId;

        #endregion Properties

        #region Methods

        public SoldierInfo(EChessPieceType pieceType, int commanderId, BoardCoordinates boardCoordinates)
        {
            this.pieceType = pieceType;
            this.commanderId = commanderId;
            this.boardCoordinates = boardCoordinates;
        }

        #endregion Methods
    }

    #endregion subclasses
}
