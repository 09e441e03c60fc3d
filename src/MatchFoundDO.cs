/*
 * Immutable pair of an item id and how many times it matched, both set at construction.
 */
using System;
using UnityEngine;

public class MatchFoundDO {
    private String id;
    private Int32 matchCount;

    public MatchFoundDO(String pId, Int32 pCount) {
        id          = pId;
        matchCount  = pCount;
    }

    public String ItemId {
        get { return id; }
    }

    public Int32 Count {
        get { return matchCount; }
    }
}
