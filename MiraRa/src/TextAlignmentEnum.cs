/*
 * Nine text alignments, numbered 0 to 8 row by row from top left to bottom right. Every other
 * member is an alias with the same value, for example MiddleRight, Right and aeCenterRight all
 * equal CR, 5, so ToString on such a value may give any one of its names.
 */
namespace MiraRa
{
    public enum TextAlignmentEnum
    {
        TL,
        TC,
        TR,
        CL,
        CC,
        CR,
        BL,
        BC,
        BR,
        TopLeft = TL,
        TopCenter = TC,
        TopRight = TR,
        MiddleLeft = CL,
        MiddleCenter = CC,
        MiddleRight = CR,
        BottomLeft = BL,
        BottomCenter = BC,
        BottomRight = BR,
        LeftMiddle = CL,
        CenterMiddle = CC,
        AlignCenter = CC,
        Right = CR,
        aeTopLeft = TL,
        aeTopCenter = TC,
        aeTopRight = TR,
        aeCenterCenter = CC,
        aeCenterRight = CR,
        aeBottomLeft = BL,
        aeBottomCenter = BC,
        aeBottomRight = BR
    }
}
