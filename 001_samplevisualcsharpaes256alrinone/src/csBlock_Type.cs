// 블럭 종류: 블랙홀은 빨강 블럭의 펫(ANGELA)
public enum csBlock_Type { TYPE_BLOCK_BLACKHOLE = csCommon.BLOCK_TYPE_RED };
