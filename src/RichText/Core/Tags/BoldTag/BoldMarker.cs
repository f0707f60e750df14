/*
 * Queries and changes the bold flag over character ranges. It emits <b> and </b> where the flag
 * starts or stops differing, judged from the previous, current and default characters. GetBold
 * scans the whole inclusive range, and SetBold and UnBold write the range through SetData.
 */
using RichText.Core.Generator;

namespace RichText.Core.Tags.BoldTag
{
    public class BoldMarker : Marker
    {
        public static string GetTag()   {       return BoldMatcher.Tag;   }

        public static string GetUnTag() {   return BoldMatcher.UnTag;     }

        public override string GetTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasTag(preC.Bold, c.Bold, defC.Bold) ? GetTag() : string.Empty;
        }

        public override string GetUnTag(ref Character preC, ref Character c, ref Character defC)
        {
            return HasUnTag(preC.Bold, c.Bold, defC.Bold) ? GetUnTag() : string.Empty;
        }

        public bool GetBold(int startCharIdx, int endCharIdx)
        {
            var chars = Characters;
            VerifyIndex(startCharIdx, endCharIdx, chars.Count);
            // Inclusive range: for 2..4 with character 3 not bold, the loop returns false at index
            // 3. It returns true only if 2, 3 and 4 are all bold.
            for (int index = startCharIdx; index <= endCharIdx; index++) {
                if (!chars[index].Bold) return false;
            }
            return true;
        }

        public void SetBold(int startCharIdx, int endCharIdx)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) =>
            {
                c.Bold = true;
            });
        }

        public void UnBold(int startCharIdx, int endCharIdx)
        {
            SetData(startCharIdx, endCharIdx, (ref Character c) =>
            {
                // Clearing restores the default character's flag instead of false, so text whose
                // default is bold stays bold.
                c.Bold = DefCharacter.Bold;
            });
        }
    }
}
