// 설정 값 (csAppMng.m_nArySetting)
public class csOption
{
	public enum SETTING_ID { GYROSCOPE = (int)csAppMng.Setting.ZYRO };
	public enum TOGGLE { OFF, ON };
}
