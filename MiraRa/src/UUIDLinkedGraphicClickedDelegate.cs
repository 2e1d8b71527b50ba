/*
 * Signature for handlers that receive the clicked UUID-linked graphic.
 */
namespace MiraRa
{
    public delegate void UUIDLinkedGraphicClickedDelegate(object sender, esgGraphic Graphic);
}
