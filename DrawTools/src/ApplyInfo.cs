/*
 * One speaking request, with the hit rectangles of its approve and reject buttons. Sorting a list
 * of them orders it by unit number.
 */
using System;
using System.Drawing;
using Code.DataInfo;

namespace DrawTools
{
    /// <summary>
    /// 一条发言申请：申请的单元、是否在等待或正在发言，以及申请列表上同意/拒绝按钮的位置和状态。
    /// 列表按单元号排序。
    /// </summary>
    public class ApplyInfo : IComparable<ApplyInfo>
    {
        public int ApplyId;
        public string ApplyName = "";
        public bool IsSpeaking;
        public bool IsWait;
        public ApplyButtonMode YesButtonMode = ApplyButtonMode.Normal;
        public ApplyButtonMode NoButtonMode = ApplyButtonMode.Normal;
        public Rectangle YesRect;
        public Rectangle NoRect;

        public int CompareTo(ApplyInfo other)
        {
            // Sorts ascending by ApplyId, so 3 comes before 12. A null other throws.
            return ApplyId.CompareTo(other.ApplyId);
        }
    }
}
