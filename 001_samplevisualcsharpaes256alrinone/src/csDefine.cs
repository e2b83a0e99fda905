public class csDefine
{
	public const int F_LIMIT_PET_NUM = csCommon.MAX_PET_TYPE;	// 펫 전체 수 (종류 5 x 등급 3)
}
