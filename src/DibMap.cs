/*
 * Holds the tiles of one board and deals their faces so the board can be cleared. InitMap
 * activates every tile, links each tile to its neighbours, and splits the tile count into pairs
 * across the tile kinds. RandomSearch then finds an order for removing free pairs, and each pair
 * in that order gets one shared id. Shuffle runs the same search over the active tiles and redeals
 * their current ids along the new order. The search writes into xRF and yRF, so Shuffle depends on
 * InitMap having sized those arrays.
 */
using System.Collections.Generic;
using UnityEngine;

public class DibMap
{
    public List<Dib> dibs;

    public float leftEdge;
    public float rightEdge;
    public float topEdge;
    public float botEdge;
    public float downEdge;
    public float upEdge;

    public DibMap()
    {
        dibs = new List<Dib>();
    }

    /// <summary>
    /// Tries every unordered pair in both directions. The first AddCloses that returns false stops
    /// the build and makes InitMap fail.
    /// </summary>
    public bool AddAllCloses()
    {
        for(int i = 0; i < dibs.Count-1; i++)
        {
            for(int j = i+1; j < dibs.Count; j++)
            {
                if(!dibs[i].AddCloses(dibs[j]))
                    return false;
                if(!dibs[j].AddCloses(dibs[i]))
                    return false;
            }
        }
        return true;
    }

    public void ClearAllCloses()
    {
        foreach(Dib d in dibs)
        {
            d.ClearCloses();
        }
    }

    public int getActiveCount
    {
        get
        {
            int count = 0;
            foreach(Dib d in dibs)
            {
                if(d.active)
                    count++;
            }
            return count;
        }
    }

    /// <summary>
    /// Returns the first pair, in list order, of active free tiles that Raven accepts, or null when
    /// there is none.
    /// </summary>
    public DibMapManager.Para FindAvaliblePara()
    {
        for(int i = 0; i < dibs.Count-1; i++)
        {
            if(dibs[i].active && dibs[i].free)
            {
                for(int j = i+1; j < dibs.Count; j++)
                {
                    if(dibs[j].active && dibs[j].free && dibs[i].Raven(dibs[j]))
                    {
                        return new DibMapManager.Para(dibs[i],dibs[j]);
                    }
                }
            }
        }
        return null;
    }

    public bool InitMap(MahjongManager mj)
    {
        // Tiles must pair up, so an odd count such as 143 is refused before anything changes.
        if(dibs.Count % 2 == 1)
        {
            MyDebug.LogWarning("Для инициализации карты нужно четное количество фишек!");
            return false;
        }

        ActivateAll(mj);
        if(!AddAllCloses())
        {
            return false;
        }

        // counts[i] is how many tiles of kind i will be dealt. The sum check confirms the split
        // covers every tile.
        counts = GetCounts(dibs.Count, mj);
        int summ = 0;
        for(int i = 0; i < mj.tiles.Length; i++)
        {
            summ += counts[i];
        }
        if(summ != dibs.Count)
        {
            MyDebug.LogError("Ошибка в распределении количества различных фишек!");
            return false;
        }
        else
        {
            MyDebug.Log("Количество фишек равно: " + summ);
        }

        xRF = new int[dibs.Count/2];
        yRF = new int[dibs.Count/2];

        countPereborov = 0;
        depth = dibs.Count/2;
        if(!RandomSearch(0))
        {
            MyDebug.LogWarning("Такое поле невозможно собрать!");
            return false;
        }

        // Gives each pair in the found order a random kind that still has tiles left. subId is
        // drawn per tile, so the two tiles of a pair may show different faces of one kind.
        for(int i = 0; i < dibs.Count/2; i++)
        {
            int id = Random.Range(0, mj.tiles.Length);
            while(counts[id] == 0)
            {
                id = Random.Range(0, mj.tiles.Length);
            }
            dibs[xRF[i]].id = id;
            dibs[yRF[i]].id = id;
            if(mj.tiles[id].type)
            {
                dibs[xRF[i]].subId = Random.Range(0, mj.tiles[id].count);
                dibs[yRF[i]].subId = Random.Range(0, mj.tiles[id].count);
            }
            // GetCounts deals in twos, so counts stay even, and any kind with tiles left always
            // has a full pair.
            counts[id]--;
            counts[id]--;
        }

        return true;
    }

    public bool Shuffle(MahjongManager.EntryTile[] tiles)
    {
        int activeCount = 0;
        // newCounts[k] is how many active tiles now carry id k. Because these ids are redealt,
        // each kind keeps its count.
        int[] newCounts = new int[tiles.Length];
        foreach(Dib d in dibs)
        {
            if(d.active)
            {
                activeCount++;
                newCounts[d.id]++;
            }
        }


        depth = activeCount/2;

        if(RandomSearch(0))
        {
            List<int> listId = new List<int>();
            // Ids are drawn first and applied afterwards. For example, active ids {3,3,5,5}
            // produce one pick of 3 and one of 5, in random order.
            for(int i = 0; i < depth; i++)
            {
                int id = Random.Range(0, tiles.Length);
                while(newCounts[id] == 0)
                {
                    id = Random.Range(0, tiles.Length);
                }
                newCounts[id]--;
                newCounts[id]--;

                listId.Add(id);
            }

            for(int i = 0; i < depth; i++)
            {
                int id = listId[i];
                dibs[xRF[i]].id = id;
                dibs[yRF[i]].id = id;
                if(tiles[id].type)
                {
                    dibs[xRF[i]].subId = Random.Range(0, tiles[id].count);
                    dibs[yRF[i]].subId = Random.Range(0, tiles[id].count);
                }
            }
            return true;
        }
        MyDebug.Log("Невозможно перемешать.");
        return false;
    }

    int[] counts;

    int[] xRF;
    int[] yRF;

    int countPereborov;
    int depth;

    /// <summary>
    /// Depth-first search over removal orders. At each level it lists the active free tiles in
    /// random order and tries each pair. A tried pair is deactivated before recursing, so deeper
    /// levels see the smaller board, and is recorded in xRF[index] and yRF[index]. It does not
    /// compare faces; it only checks that pairs can keep being removed until depth levels are
    /// filled. Every tile it deactivates is active again when it returns, on success or failure.
    /// </summary>
    bool RandomSearch(int index)
    {
        if(index == depth)
        {
            return true;
        }
        List<int> pairIds = new List<int>();
        for(int i = 0; i < dibs.Count; i++)
        {
            Dib d = dibs[i];
            if(d.active && d.free)
            {
                pairIds.Add(i);
            }
        }
        List<int> randomIds = new List<int>();
        bool[] blocker = new bool[pairIds.Count];
        // Shuffles pairIds by drawing unused indices until every one is taken. This randomises
        // which removal order is found first.
        for(int i = 0; i < pairIds.Count; i++)
        {
            int rand = Random.Range(0, pairIds.Count);
            while(blocker[rand])
                rand = Random.Range(0, pairIds.Count);
            randomIds.Add(pairIds[rand]);
            blocker[rand] = true;
        }

        for(int r = 0; r < randomIds.Count-1; r++)
        {
            dibs[randomIds[r]].active = false;
            xRF[index] = randomIds[r];
            for(int t = r+1; t < randomIds.Count; t++)
            {
                dibs[randomIds[t]].active = false;
                yRF[index] = randomIds[t];
                if(RandomSearch(index + 1))
                {
                    dibs[randomIds[r]].active = true;
                    dibs[randomIds[t]].active = true;
                    return true;
                }
                else
                {
                    // countPereborov counts failed tries, and only InitMap resets it.
                    countPereborov++;
                    dibs[randomIds[t]].active = true;
                }
            }
            dibs[randomIds[r]].active = true;
        }
        return false;
    }


    /// <summary>
    /// Deals the tile count two at a time, round-robin over the kinds. For example, 10 tiles and 3
    /// kinds give 4, 4, 2.
    /// </summary>
    int[] GetCounts(int count, MahjongManager mj)
    {
        int id = 0;
        int[] c = new int[mj.tiles.Length];

        while(count > 0)
        {
            c[id] += 2;
            id++;
            if(id == mj.tiles.Length)
                id = 0;

            count -= 2;
        }
        return c;
    }

    public void ActivateAll(MahjongManager mj)
    {
        foreach(Dib d in dibs)
        {
            d.SetActive(true, mj);
        }
    }
}
