/*
 * Chooses the target slot for cards a player releases or taps, using the site and anchor lists
 * held by GameControl. Each search skips the cards' own source slot and takes the first slot in
 * list order that accepts the lead card. A method returns true and sets targetSlot only when it
 * finds a slot; otherwise targetSlot keeps its incoming value.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveRule : Singleton<MoveRule>
{
    /// <summary>
    /// For a drag release, checks only the first card, and only slots it overlaps. Sites are
    /// checked before anchors, so when both qualify, the site wins.
    /// </summary>
    public bool Release(List<CardBase> cardList, ref CardSlot targetSlot){
        if (cardList.Count == 0) {
            return false;
        }

        // 检查是否 在场地区域
        List<CardSite> sites = GameControl.gameControl.cardSiteList;
        CardBase card = cardList [0];
        CardSlot source = card.GetSourceSlot();
        foreach (CardSite site in sites) {
            if (!source.EqualTo (site) && site.IsOverlap (card) && site.CanDropCard (card)) {
                targetSlot = site;
                return true;
            }
        }

        // 检查是否 在做结区域
        List<CardAnchor> anchors = GameControl.gameControl.cardAnchorList;
        foreach (CardAnchor anchor in anchors) {
            if (!source.EqualTo (anchor) && anchor.IsOverlap (card) && anchor.CanDropCard (card)) {
                targetSlot = anchor;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Like the first step of SmartMove, but without the single-card limit.
    /// </summary>
    public bool SmartMoveSite(CardBase card, CardSlot sourceSlot, ref CardSlot targetSlot){
        Debug.Log ("SmartMoveSite topCard = " + card);

        List<CardSite> sites = GameControl.gameControl.cardSiteList;
        foreach (CardSite site in sites) {
            if (!sourceSlot.EqualTo (site) && site.CanDropCard (card)) {
                targetSlot = site;

                return true;
            }
        }
        return false;
    }


    public bool SmartMove(List<CardBase> cardList, CardSlot sourceSlot, ref CardSlot targetSlot)
    {
        if (cardList.Count == 0) {
            return false;
        }
        CardBase topCard = cardList[0];
        Debug.Log ("SmartMove topCard = " + topCard);


        // step 1: can put the top card to a cardsite
        if (cardList.Count == 1) {
            List<CardSite> sites = GameControl.gameControl.cardSiteList;
            foreach (CardSite site in sites) {
                if (!sourceSlot.EqualTo (site) && site.CanDropCard (topCard)) {
                    targetSlot = site;
                    return true;
                }
            }
        }

        // step 2: can put the top card to a cardanchor
        List<CardAnchor> anchors = GameControl.gameControl.cardAnchorList;
        foreach (CardAnchor anchor in anchors) {
            if (!sourceSlot.EqualTo (anchor) && anchor.CanDropCard (topCard)) {
                Debug.Log ("anchor got it!");
                targetSlot = anchor;
                return true;
            }
        }

        return false;
    }
}
