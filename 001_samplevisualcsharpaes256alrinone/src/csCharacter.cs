public class csCharacter
{
	// 펫 등급 (csBalance.m_nAryPopCorn_PetPrice 순서)
	public enum PET_RATE { NORMAL, RARE, LEGEND };
}
