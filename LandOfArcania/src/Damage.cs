/// <summary>
/// One blow's damage by kind. Values are negative because they are added to hit points; the
/// cataclysmic branch of DeliverBlow fills only m_PierceDamage, so the rest must start at 0.
/// </summary>
class Damage
{
	public double m_PierceDamage;
	public double m_SlashDamage;
	public double m_BluntDamamge;
	public double m_FireDamage;
	public double m_ElectricalDamage;
	public double m_ColdDamage;
	public bool m_IsCataclysmic;
}
