/*
 * Holds one world map area's name, MIDI file, monster types and bounds.
 */
using System.Drawing;
using System.Collections;

public class WorldMapArea
{
    public string m_AreaName;
    public string m_MidiFileName;
    public ArrayList RandomMonsterTypes;
    public Rectangle m_Area;
}
