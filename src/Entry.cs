/// <summary>
/// One tile kind of a tile set: sprites from..to inclusive. A grouped kind (type true) is one kind
/// whose tiles all match, each showing one of its sprites; otherwise every sprite is a kind of its
/// own.
/// </summary>
public class Entry
{
    public bool type;
    public int from;
    public int to;

    public Entry(bool type, int from, int to)
    {
        this.type = type;
        this.from = from;
        this.to = to;
    }
}
