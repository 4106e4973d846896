/*
 * Models one tile of the layout: a grid position (column x, row y, layer z), an id that decides
 * which tiles match, and lists of tiles touching it on the left, right, above and below. AddCloses
 * fills those lists and free reads them. Once a scene object is bound through the gameObject
 * setter, SetActive, Pick, Unpick, Kill and Reincarnation redraw the tile through SetSprite, which
 * reads the MahjongManager's tiles and tileSprites tables.
 */
using UnityEngine;
using System.Collections.Generic;

// Фишка
public class Dib
{
    /// <summary>
    /// Raven compares this value. SetSprite wraps it into the range of mj.tiles and writes the
    /// result back, so after the first redraw the stored id is the wrapped one; -1 means no id yet.
    /// </summary>
    public int id; //Буквально номер в массиве плиток на сцене
    public int subId; //Буквально номер в массиве фишки-плитки
    public bool active; //Включен
    public Vector3 pos; //Позиция Х Y Z
    /// <summary>
    /// AddCloses fills left and right only on the tile it is called on, while a top link also
    /// writes this tile into the other tile's bot list.
    /// </summary>
    public List<Dib> left; //Присоединенные слева
    public List<Dib> right; //Присоединенные справа
    public List<Dib> top; //Присоединенные сверху
    public List<Dib> bot; //Присоединенные снизу

	public static int numField;

    public bool isPlaying;

	public Dib(Vector3 pos)
    {
        this.pos = pos;
        active = false;
        left = new List<Dib>();
        right = new List<Dib>();
        top = new List<Dib>();
		bot = new List<Dib>();
        id = -1;
    }

    /// <summary>
    /// Only active neighbours count: a tile with an active left neighbour, no active right one and
    /// nothing active on top is free.
    /// </summary>
    public bool free //Свободна ли
    {
        get { 
			return ((!HaveLeft() || !HaveRight()) && !HaveTop() );
		}
    }

    public bool Raven(Dib dib) //Ровно ли
    {
        return id == dib.id;
    }
    
    DibBehaviour dibBehaviour = null; // Без ссылки

    public GameObject gameObject // Получить ссылку
    {
        get
        {
            if (dibBehaviour == null)
                return null;
            else
                return dibBehaviour.gameObject;
        }
        // Binding happens once: the first assignment hands the DibBehaviour this tile and its id,
        // marks the tile active and sets up the shadow; a later assignment only logs an error.
        set
        {
            if (dibBehaviour == null)
            {
                dibBehaviour = value.GetComponent<DibBehaviour>();
                dibBehaviour.dib = this;
                active = true;
                dibBehaviour.id = id;
                dibBehaviour.shadow.sprite = Resources.Load<Sprite>("graphics/dibs/" + AllFields.name + "_shadow");
                dibBehaviour.shadow.transform.localPosition = new Vector3(AllFields.shadowPosition.x, AllFields.shadowPosition.y, -0.0001f);
            }
            else
                MyDebug.LogError("Попытка присвоить GameObject фишки к уже присвоенному!");
        }
    }

    public void Pick(MahjongManager mj) //Выбрать (показать активность)
    {
        SetSprite(1, mj);
    }

    public void Unpick(MahjongManager mj) //Отменить выбор (показать неактивность)
    {
        if (id == -1)
            MyDebug.LogError("Unpick без id!");
        else
            SetClosedSprite(!free, mj);
    }

	// Анимация распознавания..
    public void StartAnimShow()
    {
        dibBehaviour.animShow = true;
        dibBehaviour.StartCoroutine(dibBehaviour.AnimShow());
    }

    public void StopAnimShow(MahjongManager mj)
    {
        dibBehaviour.animShow = false;
        SetSprite(0, mj);
    }
    // Конец анимации

    public void Reincarnation(MahjongManager mj) //Воскресить
    {
        // SetActive runs first so this tile and its neighbours are re-tinted for the new active
        // flag before the collider and the animation change.
        SetActive(true, mj);
		dibBehaviour.body.enabled = true;
        dibBehaviour.StartAlive();
    }

    public void Kill(MahjongManager mj) //убить
    {
        SetActive(false, mj);
		dibBehaviour.body.enabled = false;
        dibBehaviour.StartDestroying();
    }

    public void ResetCollider()
    {
        // Sized to one tile face and shifted by half the per-layer offset; every SetSprite call
        // resets it.
        var col = body.GetComponent<BoxCollider2D>();
        Vector2 dsize = new Vector2(AllFields.d_w, AllFields.d_h);
        Vector2 doffset = new Vector2(AllFields.d_wz / 2, AllFields.d_hz / 2);
        col.offset = doffset;
        col.size = dsize;
    }

    public void SetSprite(int i, MahjongManager mj) // Передать спрайт
    {
        ResetCollider();
        // Repeated subtraction: with 10 entries an id of 23 becomes 13, then 3.
        while (id >= mj.tiles.Length)
            id -= mj.tiles.Length;

        var currentTiles = mj.tiles[id];

        dibBehaviour.shadow.sprite = Resources.Load<Sprite>("graphics/dibs/" + AllFields.name + "_shadow");
        dibBehaviour.shadow.transform.localPosition = new Vector3(AllFields.shadowPosition.x, AllFields.shadowPosition.y, -0.0001f);


        // Any value other than 0, 1 or 2 keeps the current colour but still swaps the sprite.
        switch(i)
        {
		    case 0: //Обычный
                dibBehaviour.image.color = Color.white;
			    break;
		    case 1: //Выделен
                dibBehaviour.image.color = new Color(0.647f, 1, 0.647f);
			    break;
		    case 2: //Недоступен
                dibBehaviour.image.color = new Color(0.647f, 0.647f, 0.647f);
			    break;
        }

        // A group entry shows sprite from + subId, so tiles sharing one id can show different
        // faces.
        if (currentTiles.type)
        {
            dibBehaviour.image.sprite = mj.tileSprites[currentTiles.from + subId];
        }
        else
        {
            dibBehaviour.image.sprite = mj.tileSprites[currentTiles.from];
        }
    }

    public void SetClosedSprite(bool val, MahjongManager mj) //Перекрытость
    {
        // Covered tiles are greyed only when the player's showFreeDibs option is on.
        if (val)
	    {
            if (PlayerInfo.Static.showFreeDibs)
                SetSprite(2, mj);
            else
                SetSprite(0, mj);
	    }
        else
        {
            SetSprite(0, mj);
        }
    }

    public void SetActive(bool val, MahjongManager mj) //Включение-выключение
    {
        active = val;

        // Without a bound object only the flag changes. Tiles in top are not refreshed, since free
        // never looks at the tiles below.
        if (dibBehaviour != null)
        {
            SetClosedSprite(!free, mj);

            foreach(Dib dib in left)
                dib.SetClosedSprite(!dib.free, mj);
            foreach(Dib dib in right)
                dib.SetClosedSprite(!dib.free, mj);
            foreach(Dib dib in bot)
                dib.SetClosedSprite(!dib.free, mj);
        }
    }

    public Collider2D body //Коллайдер
    {
        get
        {
            if (dibBehaviour == null)
                return null;
            else
                return dibBehaviour.body;
        }
    }

    //Перевод координат
    public static Vector3 DibPositionToWorldPosition(Vector3 pos, bool ui = false)
    {
        float retX, retY, retZ;

        // Each layer shifts the tile by (d_wz, d_hz) and sits one unit lower in z, with x/100 and
        // y/100 tie-breakers. With d_w 1, d_h 1.5 and both shifts 0.1, pos (2, 3, 1) gives (2.1,
        // 4.6, -0.95).
        if (!ui)
        {
            retZ = -pos.z + (
                (pos.y / 100f) * Mathf.Sign(AllFields.d_hz))
                + ((pos.x / 100f) * Mathf.Sign(AllFields.d_wz));
            retX = pos.x * AllFields.d_w + pos.z * AllFields.d_wz;
            retY = pos.y * AllFields.d_h + pos.z * AllFields.d_hz;
        }
        else
        {
            // No layer shift here: pos (2, 3, 1) gives z = -0.1 + 0.03 - 0.02 = -0.09.
            retZ = (-pos.z / 10f) + (pos.y / 100f) - (pos.x / 100f);
            retX = pos.x * AllFields.d_w;
            retY = pos.y * AllFields.d_h;
        }

        return new Vector3(retX, retY, retZ);
    }

	public void Reposition()
	{
		gameObject.transform.localPosition = DibPositionToWorldPosition(pos);
	}

    //Проверяет наличие присоединенных объектов
    public bool HaveLeft()
    {
        foreach (Dib dib in left)
        {
            if (dib.active)
                return true;
        }
        return false;
    }

    //Проверяет наличие присоединенных объектов
    public bool HaveRight()
    {
        foreach (Dib dib in right)
        {
            if (dib.active)
                return true;
        }
        return false;
    }

    //Проверяет наличие присоединенных объектов
    public bool HaveTop()
    {
        foreach (Dib dib in top)
        {
            if (dib.active)
                return true;
        }
        return false;
    }

	public bool AddCloses (Dib dib)
	{
        // Same layer with rows less than 1 apart: a tile exactly one column away becomes a
        // neighbour of this tile only, e.g. this at (3, 2, 0) and dib at (2, 2.5, 0) gives left.
        if (pos.z == dib.pos.z
            && Mathf.Abs(dib.pos.y - pos.y) < 1)
         {
            if (dib.pos.x == pos.x - 1)
			{
                left.Add(dib);
				return true;
			}
            else if (dib.pos.x == pos.x + 1)
			{
                right.Add(dib);
                return true;
			}
			// A same-layer tile less than one column away overlaps this one; this is the only case
			// that returns false.
			if (dib.pos.x < pos.x + 1 && dib.pos.x > pos.x - 1)
            {
				MyDebug.Log("Плохая пара = " + dib.pos.x + ":" + dib.pos.y + " " + pos.x + ":" + pos.y);
				return false;
            }
        }
		
        // A higher-layer tile less than one unit off in both x and y covers this one, e.g. (3.5,
        // 2, 1) over (3, 2, 0).
        if (dib.pos.z > pos.z && // -| Сверху
            Mathf.Abs(dib.pos.y - pos.y) < 1 &&
            Mathf.Abs(dib.pos.x - pos.x) < 1)
        {
			top.Add(dib);
			dib.bot.Add(this);
			return true;
        }

		return true;
	}

	public void ClearCloses()
	{
		// Only this tile's lists are cleared; other tiles keep their references to it.
		left.Clear();right.Clear();top.Clear();bot.Clear();
	}
}
