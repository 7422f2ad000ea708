/// <summary>
/// Game event sent under a fixed tag that carries the id of the item whose count changed.
/// </summary>
public class ItemCountChangedEvent : GameEvent
{
    public const string TAG = "ItemCountChangedEvent";

    public int itemId = -1;

    public ItemCountChangedEvent(int itemId) : base(TAG)
    {
        this.itemId = itemId;
    }
}
