public class csBoard
{
	public const int BOARD_COUNT_X = 10;	// 가로 블럭 수 (절반이 블럭 생성 개수)
}
