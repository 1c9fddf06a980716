/*
 * Runs the turn-by-turn combat on the world map form and the searches that move monster parties
 * across the map. m_AllCombatants holds every fighter, re-ordered each round by a randomised
 * speed, and m_AllCombatantsIterator indexes the one whose turn it is, so most methods read the
 * current combatant through that pair and expect the iterator to be below Count. On the combat
 * field each step is 25 pixels and each fighter a 50x50 box: DetectCollision classifies one step,
 * FindTarget picks a party member for a monster to head for, FindPath fills m_path_nodes with a
 * route, and AttackCharater resolves a blow. FindMonsterPartyPath runs the same breadth-first
 * search on the world cell grid and fills m_path_nodesMP. IncrementAllCombatantsIterator ends each
 * turn and, after the last combatant, starts a new round.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using LandOfArcania;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

	public partial class WorldMap : System.Windows.Forms.Form
	{
		/// <summary>
		/// Resolves an attack by the current combatant on Target. The result of AttackAction picks
		/// the case. It also sets the floating text, its colour and its font size (1 miss, 2 hit, 3
		/// cataclysmic). The damage text is the received damage cast to int, so 17.8 shows as "17",
		/// or "***17***" on a cataclysmic hit.
		/// </summary>
		private void AttackCharater(BaseCharacter Target, bool InRenderFunction)
		{
			Globals globals = new Globals();
			// The RollDice result is doubled before it is passed to AttackAction.
			double AttackRoll = globals.RollDice(1, 50, 0) * 2f;
			Damage BlowDamage;
			double RecievedDamage =0;


			InitializeGame.Log("Character Attacks Enemy... You rolled a " + AttackRoll + " ");
			// damage report
			Point pt = new Point(Target.p_FightingPosX+5, Target.p_FightingPosY+5);
			string DmgText = "";
			Color DmgTextColor = Color.Black;
			int font = 1;

			switch((BaseCharacter.HIT_RESULT)((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).AttackAction(AttackRoll, ref Target))
			{

				case BaseCharacter.HIT_RESULT.HIT_MISS:
					InitializeGame.Log("and Misses!");
					DmgText = "Miss!";
					DmgTextColor = Color.Blue;
					SoundEffects.PlaySoundFromArray(SoundEffects.sSWORDSWINGMISS);

					

				break;

				case BaseCharacter.HIT_RESULT.HIT_DAMAGE:
					font = 2;
					// DeliverBlow(false) builds an ordinary blow, and RecieveBlow returns the
					// damage the target actually took.
					BlowDamage = ((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).DeliverBlow(false);
					RecievedDamage = Target.RecieveBlow(BlowDamage);
					DmgText = ((int)RecievedDamage).ToString();

					InitializeGame.Log("and Hits..." + DmgText);
					InitializeGame.Log("Target " + Target.p_Name + " has: " + Target.p_CurrentHitPoints.ToString() + " hitpoints.");
					DmgTextColor = Color.Red;

					if(Target.p_CurrentHitPoints <=0)
					{
						// play 'dead' sound
						if(Target.m_SoundDead.Count > 0)
						{
							// Picks one of the target's death sounds at random. These are loaded
							// as embedded resources under the death-sound prefix, while the
							// got-hit sounds below use the stored name as it is.
							int idx = Globals.rng.Next(Target.m_SoundDead.Count);
							string soundname = Target.m_SoundDead[idx].ToString();

									LOA.LOA.PlaySoundFromMemory(SndDevice, "LOA.SoundData.Death." + soundname, Globals.g_volSndEfx, Globals.g_bPlaySound);
						}

						// A monster kill gives its experience to the attacker. This cast assumes
						// the attacker is a Character whenever the target is a monster.
						if(Target.m_IsMonster)
						{
							((Character)(m_AllCombatants[m_AllCombatantsIterator])).p_Experience = ((Character)(m_AllCombatants[m_AllCombatantsIterator])).p_Experience + Target.m_ExperienceValueWorth;
						}
						else if(((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_bGaveFirstCharacterDeathWarning == false)
						{
							// The timer is stopped while the modal popup is open, so combat does
							// not keep ticking behind it. The party flag makes the warning appear
							// only once per party.
							m_CombatTimer.Stop();
							PopUp WarningPopUp;	
							WarningPopUp = new PopUp("Uh-oh. A party member has died.  Don't be overly worried.  They only lost all their experience up to their current level and you can resurrect them in some towns for a heafty price.", "Character Death", false);
							WarningPopUp.ShowDialog();

							((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_bGaveFirstCharacterDeathWarning = true;
							m_CombatTimer.Start();
						}
					}
					else
					{
						// Only a surviving target reaches this point. Party members get a voice
						// line and a blood splat on their portrait, and monsters get the generic
						// sword-hit sound.
						if(Target.m_IsMonster == false)
						{
							if(Target.m_SoundGotHit.Count > 0)
							{
								int idx = Globals.rng.Next(Target.m_SoundGotHit.Count);
								string soundname = Target.m_SoundGotHit[idx].ToString();

								LOA.LOA.PlaySoundFromMemory(SndDevice, soundname, Globals.g_volSndEfx, Globals.g_bPlaySound);
							}
							else
							{
								InitializeGame.Log("***Warning: No sound file for getting hit.");
							}
							DisplayBloodBitmapOnPortrait(0, ((Character)Target).m_Identifier);
						}
						else
						{
							//monster sound
							InitializeGame.Log("Playing Hit Sound...");
							SoundEffects.PlaySoundFromArray(SoundEffects.sSWORDSWINGHIT);
						}
					}


					break;

				case BaseCharacter.HIT_RESULT.HIT_CATACLYSMIC:
					font = 3;
					InitializeGame.Log("and Does Cataclysmic Damage!!!");
					// DeliverBlow(true) builds the cataclysmic version of the blow.
					BlowDamage = ((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).DeliverBlow(true);
					RecievedDamage = Target.RecieveBlow(BlowDamage);
					DmgText = "***" + ((int)RecievedDamage).ToString() + "***";
					DmgTextColor = Color.Red;

					SoundEffects.PlaySoundFromFile(SndDevice, "Sound/CatastrophicHit.wav");
					
					if(Target.p_CurrentHitPoints <=0)
					{
						// play 'dead' sound
						if(Target.m_SoundDead.Count > 0)
						{
							int idx = Globals.rng.Next(Target.m_SoundDead.Count);
							string soundname = Target.m_SoundDead[idx].ToString();

									LOA.LOA.PlaySoundFromMemory(SndDevice, "LOA.SoundData.Death." + soundname, Globals.g_volSndEfx, Globals.g_bPlaySound);
						}

						if(Target.m_IsMonster)
						{
							((Character)(m_AllCombatants[m_AllCombatantsIterator])).p_Experience = ((Character)(m_AllCombatants[m_AllCombatantsIterator])).p_Experience + Target.m_ExperienceValueWorth;
						}
						else if(((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_bGaveFirstCharacterDeathWarning == false)
						{
							m_CombatTimer.Stop();
							PopUp WarningPopUp;	
							WarningPopUp = new PopUp("Uh-oh. A party member has died.  Don't be overly worried.  They only lost all their experience up to their current level, and you can resurrect them in some towns for a heafty price.", "Character Death", false);
							WarningPopUp.ShowDialog();

							((PartyOfCharacters)(Globals.g_CharacterParty[0])).m_bGaveFirstCharacterDeathWarning = true;
							m_CombatTimer.Start();
						}
					}
					// Unlike the ordinary damage case, this got-hit sound and portrait splat run
					// for a party member whether or not the blow killed them.
					if(Target.m_IsMonster == false)
					{
						if(Target.m_SoundGotHit.Count > 0)
						{
							int idx = Globals.rng.Next(Target.m_SoundGotHit.Count);
							string soundname = Target.m_SoundGotHit[idx].ToString();

							LOA.LOA.PlaySoundFromMemory(SndDevice, soundname, Globals.g_volSndEfx, Globals.g_bPlaySound);
						}
						else
						{
							InitializeGame.Log("***Warning: No sound file for getting hit.");
						}
						DisplayBloodBitmapOnPortrait(0, ((Character)Target).m_Identifier);
					}
					break;
			}

			DrawTextOnScreen textdameg = new DrawTextOnScreen(DmgText, pt, DmgTextColor, font);


			// Refreshes the party GUI and repaints so the new hit points and the floating text
			// appear. The highlight call clears every name highlight.
			UpdatePlayerCharacterGuiControls();

			Invalidate();
			UpdateActivePlayerHighlightName(true);
		}

		public void DisplayBloodBitmapOnPortrait(int DamageType, int CharacterID)
		{

			DrawBloodSplat drawBS = new DrawBloodSplat(CharacterID);

		}

		/// <summary>
		/// Returns true when the current combatant's turn is over. That happens when
		/// m_CharacterMovements has reached its movement allowance, or when the allowance is zero
		/// or negative. In that case it also advances to the next combatant, so callers must not
		/// advance again.
		/// </summary>
		private bool CheckIfCharactersMoveIsOver()
		{
			if(((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).p_NumOfMovements == m_CharacterMovements ||
				((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).p_NumOfMovements <= 0)
			{
				UpdateActivePlayerHighlightName(true);
				IncrementAllCombatantsIterator();
				return true;
			}

			return false;

		}

		/// <summary>
		/// Classifies a 25-pixel step in DesiredDirection for the current combatant. It checks in
		/// this order: wall or field edge, an enemy, a friendly, then an obstacle, and the first
		/// match wins. For example, from (100,100) a step up tests the box at (100,75). An
		/// unrecognised direction leaves the empty rectangle at the origin.
		/// </summary>
		private int DetectCollision(int DesiredDirection)
		{

			int f_PosX   = ((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).p_FightingPosX;
			int f_PosY   = ((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).p_FightingPosY;

			Rectangle m_CharacterCombat     = new Rectangle(f_PosX, f_PosY, 50, 50);
			Rectangle m_CharacterNextCombat = new Rectangle();

			switch(DesiredDirection)
			{
				case (int)Globals.Direction.WALK_DIR_UP: 
				{
					m_CharacterNextCombat = new Rectangle(f_PosX, f_PosY - 25, 50, 50);
				}
					break;

				case (int)Globals.Direction.WALK_DIR_DOWN: 
				{
					m_CharacterNextCombat = new Rectangle(f_PosX, f_PosY + 25, 50, 50);
				}
					break;

				case (int)Globals.Direction.WALK_DIR_LEFT: 
				{
					m_CharacterNextCombat = new Rectangle(f_PosX - 25, f_PosY, 50, 50);
				}
					break;

				case (int)Globals.Direction.WALK_DIR_RIGHT: 
				{
					m_CharacterNextCombat = new Rectangle(f_PosX + 25, f_PosY, 50, 50);
				}
					break;
			}

			// The playable field excludes a 200-pixel strip on the right and a 40-pixel strip at
			// the bottom, which the GUI occupies.
			if(m_CharacterNextCombat.Left < this.ClientRectangle.Left   ||
				m_CharacterNextCombat.Right   > this.ClientRectangle.Right  - 200 ||
				m_CharacterNextCombat.Bottom   > this.ClientRectangle.Bottom - 40 ||
				m_CharacterNextCombat.Top < this.ClientRectangle.Top)
			{
				InitializeGame.Log("Hit Wall!");
				return (int)HandleCollisions.HIT_WALL;
			}

			bool bFoundFriendlyChar = false;
			foreach(BaseCharacter Target in m_AllCombatants)
			{
				Rectangle chrCombat = new Rectangle(Target.p_FightingPosX, Target.p_FightingPosY, 50, 50);
				// The mover is skipped by comparing locations, so any combatant standing exactly
				// on the mover's spot is skipped too. Dead combatants never block.
				if(m_CharacterNextCombat.IntersectsWith(chrCombat) && m_CharacterCombat.Location != chrCombat.Location && Target.p_IsDead == false)
				{
					// Same side means both are monsters or both are not. A friendly does not
					// return at once, so an enemy found later in the list still takes priority.
					// m_Target is left as the last friendly seen.
					if((((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).m_IsMonster == true && Target.m_IsMonster == true) ||
						(((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).m_IsMonster == false && Target.m_IsMonster == false))
					{
						m_Target = Target;
						bFoundFriendlyChar = true;
					}
					else
					{
						m_Target = Target;
						InitializeGame.Log("");
						InitializeGame.Log(((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).p_Name + " bumps into Enemy Character: " + m_Target.p_Name);
						// m_Target is set before returning so the caller can attack the combatant
						// that was bumped.
						return (int)HandleCollisions.HIT_ENEMY;
					}
				}
			}

			if(bFoundFriendlyChar == true)
			{
				InitializeGame.Log(((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).p_Name + " hits Friendly Character: " + m_Target.p_Name);
				return (int)HandleCollisions.HIT_FRIENDLY;
			}

			//check for combat obstacle
			foreach(CombatObstacle obstacle in Globals.g_CurrentCombatObstacles)
			{
				// Obstacles are tested only after combatants, and they report HIT_WALL just like
				// the field edge.
				Rectangle r = new Rectangle(obstacle.m_LocOnCombat, obstacle.m_Size);
				if(m_CharacterNextCombat.IntersectsWith(r))
				{
					InitializeGame.Log("Hit Combat Obstacle!");
					return (int)HandleCollisions.HIT_WALL;
				}

			}

			return (int)HandleCollisions.NO_COLLISION;

		}

		/// <summary>
		/// Passing true clears all four party name labels and returns. Passing false highlights the
		/// current combatant's label, which casts it to Character, so it is only valid on a party
		/// member's turn. Identifiers 0 to 3 map to the four labels, and any other value changes
		/// nothing.
		/// </summary>
		private void UpdateActivePlayerHighlightName(bool bClearAllHighlights)
		{
			if(bClearAllHighlights == true)
			{
				CharacterName01.BackColor = Color.White;
				CharacterName02.BackColor = Color.White;
				CharacterName03.BackColor = Color.White;
				CharacterName04.BackColor = Color.White;
				return;
			}

			int CharacterMarker = ((Character)(m_AllCombatants[m_AllCombatantsIterator])).m_Identifier;

			Color LightBlue = Color.LightSkyBlue;

			switch(CharacterMarker)
			{
				case 0:
					CharacterName01.BackColor = LightBlue;
					break;
					
				case 1:
					CharacterName02.BackColor = LightBlue;
					break;

				case 2:
					CharacterName03.BackColor = LightBlue;
					break;

				case 3:
					CharacterName04.BackColor = LightBlue;
					break;
			}
		}

		/// <summary>
		/// Gives each combatant a fresh speed for the round: m_Speed plus a bonus of 1 to 10. A
		/// speed of 12 becomes 13 to 22. The list is then re-ordered with the SortBySpeed comparer,
		/// which decides who acts first.
		/// </summary>
		private void SortAllCombatants()
		{
			foreach(BaseCharacter Target in m_AllCombatants)
			{
				Target.m_CalculateSpeed =  Target.m_Speed + Globals.rng.Next(10) + 1;	
			}

			m_AllCombatants.Sort(new BaseCharacter.SortBySpeed());

			int iii=0;
			foreach(BaseCharacter Target in m_AllCombatants)
			{
				InitializeGame.Log("NEW ROUND SEQUENCE :: " + iii.ToString() + " : " + Target.p_Name);
				iii++;
			}
		}

		/// <summary>
		/// Ends the current turn: it resets the movement count and moves to the next combatant.
		/// UpdatePCGUIControls is safe to call here even when the iterator has just reached Count,
		/// because it checks the bound.
		/// </summary>
		private void IncrementAllCombatantsIterator()
		{
			UpdateActivePlayerHighlightName(true);
			m_CharacterMovements = 0;

			m_AllCombatantsIterator++;	//goto next combatant in combat round
			UpdatePCGUIControls();

			// Reaching Count means every combatant has acted, so a new round begins.
			if(m_AllCombatantsIterator == m_AllCombatants.Count)//if at the last combatant in round
			{
				InitializeGame.Log("ROUND <" + m_RoundNumber + "> completed!");

				SortAllCombatants(); //sort combatants for next round (determine new person who goes first - then second - etc)
				m_RoundNumber ++; //count how many rounds of combat

				foreach(BaseCharacter Target in ((PartyOfCharacters)(Globals.g_CharacterParty[0])).CharacterParty)
				{
					// A blessing lapses once the round number passes its expiry. A blessing that
					// expires in round 5 is removed when the round count becomes 6.
					if(Target.m_RoundBlessExpire < m_RoundNumber && Target.m_IsBlessed == true)
					{
						InitializeGame.Log(Target.p_Name + " is no longer blessed.");
						Target.m_IsBlessed = false;
					}
				}

				// The iterator is reset only after the re-sort, so index 0 is the fastest
				// combatant of the new round.
				m_AllCombatantsIterator = 0; //reset which combatant is first up for this round
				UpdatePCGUIControls();

				// m_MonsterMoves counts monster movement during the round and is zeroed below. The
				// first round with no monster movement only sets m_LastCombatRound. Nothing here
				// clears that flag, so any later round without monster movement ends the fight as
				// a trapped-monster victory.
				if(m_MonsterMoves == 0 && m_LastCombatRound == 0) //count rounds of combat and message the last round
				{
					m_LastCombatRound = 1;
				}
				else if(m_MonsterMoves == 0 && m_LastCombatRound == 1)	//end current combat (killed all enemies), show remaining obstacles
				{
					m_CombatTimer.Stop();
					InitializeGame.Log("***Warning: monster(s) stuck behind obstacle.");
					PopUp zPopUp = new PopUp("The remaining monsters are unreachable due to obstacles in their path.  Your party is victorious and will collect all treasure and experience for the trapped monsters. Weird.", "Trapped Monsters", false);
					zPopUp.ShowDialog();
					m_CombatTimer.Start();

					// Every monster in the party is marked dead so the battle counts as won, and
					// then the hot-spot combat state is torn down.
					foreach(BaseCharacter Target in m_MonsterPartyToFight.MonstersInMonsterParty)
					{
						Target.p_IsDead = true;
					}
					CabinAndHotSpot.DeInitCabinHotSpotCombat();
				}

				m_MonsterMoves = 0;
			}
		}


		/// <summary>
		/// Maps a monster's AI type to a target position. Types 1, 2 and 4 pick the nearest party
		/// member and type 3 picks the weakest. Any other value returns Point (0,0).
		/// </summary>
		private Point FindTarget(int AI_Type)
		{
			Point Target = new Point();
			switch(AI_Type)
			{
				case 1:
					Target = FindTheClosest();
					break;
				case 2:
					Target = FindTheClosest();
					break;
				case 3:
					Target = FindTheWeakest();
					break;

				case 4:
					Target = FindTheClosest();
					break;
			}
			

			return Target;
		}

		/// <summary>
		/// Returns the combat position of the living party member nearest to the current combatant.
		/// It expects at least one such member, because it reads List[0] unconditionally.
		/// </summary>
		Point FindTheClosest()
		{
			Point ClosestPtFromCharacterToTarget = new Point();

			int ctr = 0;
			double lastdistancecalc;
			ArrayList List = new ArrayList();

			foreach(BaseCharacter Target in m_AllCombatants)
			{
				CharacterDistance chrDistance = new CharacterDistance();

				if(Target.m_IsMonster==false && Target.p_IsDead == false)
				{
					int x1 = ((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).p_FightingPosX;
					int y1 = ((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).p_FightingPosY;
					int x2 = Target.p_FightingPosX;
					int y2 = Target.p_FightingPosY;

					// This is the straight-line distance between top-left corners. For example,
					// (100,100) to (130,140) gives sqrt(900+1600) = 50.
					lastdistancecalc = Math.Sqrt(Math.Pow((x1 - x2), 2) + Math.Pow((y1 - y2), 2));

					chrDistance.m_Distance = lastdistancecalc;
					// m_CombatantIndex is the index in m_AllCombatants, which is why ctr also
					// advances for skipped monsters and dead characters.
					chrDistance.m_CombatantIndex =  ctr;

					List.Add(chrDistance);
				}
				ctr++;
			}

			// This relies on CharacterDistance's own ordering to put the nearest entry first.
			List.Sort();

			ctr = (int)((CharacterDistance)(List[0])).m_CombatantIndex;

			ClosestPtFromCharacterToTarget.X = ((BaseCharacter)(m_AllCombatants[ctr])).p_FightingPosX;
			ClosestPtFromCharacterToTarget.Y = ((BaseCharacter)(m_AllCombatants[ctr])).p_FightingPosY;

			return ClosestPtFromCharacterToTarget;
		}

		/// <summary>
		/// Returns the position of the living party member that comes first under the SortByWeakest
		/// comparer. It needs at least one living party member.
		/// </summary>
		Point FindTheWeakest()
		{
			Point WeakestTarget = new Point();

			int ctr = 0;
			ArrayList List = new ArrayList();

			foreach(BaseCharacter Target in m_AllCombatants)
			{
				Character myCharacter = new Character();

				if(Target.m_IsMonster==false && Target.p_IsDead == false)
				{
					List.Add(Target);
				}
				ctr++;
			}

			List.Sort(new BaseCharacter.SortByWeakest());

			WeakestTarget.X = ((BaseCharacter)(List[0])).p_FightingPosX;
			WeakestTarget.Y = ((BaseCharacter)(List[0])).p_FightingPosY;

			return WeakestTarget;
		}	

		/// <summary>
		/// Works like FindTheWeakest, but takes the first living party member under the
		/// SortByMagical comparer.
		/// </summary>
		Point FindTheMagical()
		{
			Point MagicalTarget = new Point();

			int ctr = 0;
			ArrayList List = new ArrayList();

			foreach(BaseCharacter Target in m_AllCombatants)
			{
				Character myCharacter = new Character();

				if(Target.m_IsMonster==false && Target.p_IsDead == false)
				{
					List.Add(Target);
				}
				ctr++;
			}

			List.Sort(new BaseCharacter.SortByMagical());

			MagicalTarget.X = ((BaseCharacter)(List[0])).p_FightingPosX;
			MagicalTarget.Y = ((BaseCharacter)(List[0])).p_FightingPosY;

			return MagicalTarget;
		}


		/// <summary>
		/// Breadth-first search on the world cell grid from OriginPoint to DestinationPoint, moving
		/// only between orthogonal neighbours. On success m_path_nodesMP holds the route with the
		/// origin on top, so popping it walks from the origin to the destination. It returns false
		/// when the two points are equal or when the reachable area runs out.
		/// </summary>
		private bool FindMonsterPartyPath(Point OriginPoint, Point DestinationPoint)
		{
		// clearing this data structure
			m_path_nodesMP = new System.Collections.Stack();
			m_path_nodesMP.Clear();


			if(OriginPoint == DestinationPoint)
			{
				return false;
			}

			// Each queue entry is a whole path, stored as a stack with its newest cell on top.
			// Because cells are marked visited when they are queued, each cell is reached by the
			// shortest path only.
			Queue single_paths = new Queue();
			Stack single_path = new Stack();
			ArrayList VisitedPoints = new ArrayList();

			Point OriginNode;
			OriginNode = new Point();

			OriginNode.X = OriginPoint.X;
			OriginNode.Y = OriginPoint.Y;

			VisitedPoints.Add(OriginNode);
			single_path.Push(OriginNode);
			single_paths.Enqueue(single_path);

			while(single_paths.Count != 0)
			{
				// On the first pass single_path is the origin path itself. After that it is the
				// path just dequeued, and it is never empty because every queued path holds at
				// least the origin.
				if(single_path.Count != 0)
				{
					single_path = (Stack)(single_paths.Peek());
				}
				else
				{
					InitializeGame.Log("***Error: single_path.Count == 0");
					return false;
				}

				single_paths.Dequeue();

				OriginNode.X = ((Point)(single_path.Peek())).X;
				OriginNode.Y = ((Point)(single_path.Peek())).Y;

				// The loops walk the 3x3 block around the cell, but IsCellAdjacent keeps only the
				// four orthogonal neighbours.
				for(int yLoop = OriginNode.Y - 1; yLoop <= OriginNode.Y + 1; yLoop ++)
					for(int xLoop = OriginNode.X - 1; xLoop <= OriginNode.X + 1; xLoop ++)
					{
						if(IsCellAdjacent(OriginNode.X, OriginNode.Y,xLoop, yLoop)) // is the adjacent point open
						{
							if(VisitedPoints.Count > 3000)
							{
								InitializeGame.Log("VisitedPointCount = " + VisitedPoints.Count);
							}
							if(IsCellOpen(OriginPoint, xLoop, yLoop, VisitedPoints, DestinationPoint) == true) 
							{
								Point pt = new Point(xLoop, yLoop); // the new node that is open and adjacent to the origin

								if(DestinationPoint.X == xLoop && DestinationPoint.Y == yLoop)
								{
									//push onto m_PathNodes stack
									m_path_nodesMP.Push(pt);
									// Pops the found path from newest to oldest onto
									// m_path_nodesMP, after the destination. The origin therefore
									// ends up on top.
									while(single_path.Count != 0)
									{
										Point t = new Point();
										t = (Point)(single_path.Peek());
										m_path_nodesMP.Push(t);
										single_path.Pop();
									}

									return true;
								}

								VisitedPoints.Add(pt);
							
								Stack extended_path = new Stack();
								// Each branch needs its own copy of the path before extending it.
								// Pushing onto the shared stack would corrupt sibling paths.
								extended_path = (Stack)(single_path.Clone());
								extended_path.Push(pt);

								single_paths.Enqueue(extended_path);

							}
						}
					}
			}

			return false;
		}

		/// <summary>
		/// Decides whether a cell may join the search. The destination is always accepted, even if
		/// it is occupied. A cell is rejected when it was already visited, has a zero hot-spot
		/// entry, is a town point, or holds another living monster party. It is also rejected when
		/// it lies more than 15 cells from the origin on either axis, which confines the search to
		/// a 31x31 window.
		/// </summary>
		private bool IsCellOpen(Point OriginPoint, int x, int y, ArrayList VisitedPoints, Point DestinationPoint)
		{

			Point PointToCheck = new Point(x, y);

			if(DestinationPoint ==  PointToCheck)
			{
				return true;
			}

			foreach(Point VisitedNode in VisitedPoints)
			{
				if(PointToCheck == VisitedNode)
				{
					return false;
				}
			}

			if(Globals.m_CurrentHotSpots[x, y] == 0)
			{
				return false;
			}

			// ***Watch out for the bug where monster cannot steal from Everett, if
			// Everett is in right-side lot and monster is in center lot
			// and can only get to Everett by a province to the right of where
			// he is currently at.
			foreach(Point TownPoint in this.g_TownPoints)
			{
				if(PointToCheck == TownPoint)
				{
					return false;
				}
			}

			foreach(MonsterParty monsterparty in Globals.g_GlobalMonsterPartyList)
			{
				if(monsterparty.p_IsDead == false && 
					PointToCheck == monsterparty.m_MonsterPartyPos &&
					PointToCheck != DestinationPoint)
				{
					return false;
				}
			}

			if((PointToCheck.X > OriginPoint.X + 15) || (PointToCheck.X < OriginPoint.X - 15) ||
				(PointToCheck.Y > OriginPoint.Y + 15) || (PointToCheck.Y < OriginPoint.Y - 15)) //if more than max then end the madness
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Breadth-first search on the combat field from the current combatant's position, moving
		/// in orthogonal 25-pixel steps. It fills m_path_nodes with the origin on top when it
		/// reaches DestinationPoint exactly. The destination must therefore lie on the same
		/// 25-pixel lattice as the start, or the search ends false.
		/// </summary>
		private bool FindPath(Point DestinationPoint)
		{
			m_path_nodes.Clear();

			Queue single_paths = new Queue();
			Stack single_path = new Stack();
			ArrayList VisitedPoints = new ArrayList();

			Point OriginNode;
			OriginNode = new Point();

			OriginNode.X = ((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).p_FightingPosX;
			OriginNode.Y = ((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).p_FightingPosY;

			VisitedPoints.Add(OriginNode);
			single_path.Push(OriginNode);
			single_paths.Enqueue(single_path);

			while(single_paths.Count != 0)
			{
				if(single_path.Count != 0)
				{
					single_path = (Stack)(single_paths.Peek());
				}
				else
				{
					InitializeGame.Log("***Error: single_path.Count == 0");
					return false;
				}

				single_paths.Dequeue();

				OriginNode.X = ((Point)(single_path.Peek())).X;
				OriginNode.Y = ((Point)(single_path.Peek())).Y;

				for(int yLoop = OriginNode.Y - 25; yLoop <= OriginNode.Y + 25; yLoop += 25)
					for(int xLoop = OriginNode.X - 25; xLoop <= OriginNode.X + 25; xLoop += 25)
					{
						//visited points can err on the side of louse, i.e. it just have to make sure it is max distance away from target and origin
						if(IsAdjacent(OriginNode.X, OriginNode.Y, xLoop, yLoop) && IsOpen(xLoop, yLoop, VisitedPoints, DestinationPoint) == true) 
						{
							Point pt = new Point(xLoop, yLoop);

							if(DestinationPoint.X == xLoop && DestinationPoint.Y == yLoop)
							{
								//push onto m_PathNodes stack
								m_path_nodes.Push(pt);
								// Same unwinding as in FindMonsterPartyPath: the destination goes
								// in first and the origin ends on top.
								while(single_path.Count != 0)
								{
									Point t = new Point();
									t = (Point)(single_path.Peek());
									m_path_nodes.Push(t);
									single_path.Pop();
								}

								return true;
							}

							VisitedPoints.Add(pt);
							
							Stack extended_path = new Stack();
							extended_path = (Stack)(single_path.Clone());
							extended_path.Push(pt);

							single_paths.Enqueue(extended_path);

						}
					}
			}

			return false;
		}

		/// <summary>
		/// True only for the four orthogonal neighbours one cell away. Diagonals and the cell
		/// itself are excluded.
		/// </summary>
		bool IsCellAdjacent(int StartX, int StartY, int DestX, int DestY)
		{

			if((StartX == DestX && (StartY == DestY + 1 || StartY == DestY - 1 )) ||
				(StartY == DestY && (StartX == DestX + 1 || StartX == DestX - 1)))
				return true;

			return false;
		}

		/// <summary>
		/// The combat-field version of IsCellAdjacent, using 25-pixel steps instead of single
		/// cells.
		/// </summary>
		bool IsAdjacent(int StartX, int StartY, int DestX, int DestY)
		{

			if((StartX == DestX && (StartY == DestY + 25 || StartY == DestY - 25)) ||
				(StartY == DestY && (StartX == DestX + 25 || StartX == DestX - 25)))
				return true;

			return false;
		}


		/// <summary>
		/// Tests whether a 50x50 box at (x,y) may be entered during FindPath. Visited points and
		/// obstacles reject it first. A box overlapping the destination box is then accepted before
		/// the field-edge and combatant checks. Otherwise it must stay inside the playable field
		/// and clear every living combatant except the mover.
		/// </summary>
		private bool IsOpen(int x, int y, ArrayList VisitedPoints, Point DestinationPoint)
		{
			foreach(Point VisitedNode in VisitedPoints)
			{
				if(x == VisitedNode.X && y == VisitedNode.Y)
				{
					return false;
				}
			}

			Rectangle chrNext     = new Rectangle(x, y, 50, 50);
			Rectangle chrDest     = new Rectangle(DestinationPoint.X, DestinationPoint.Y, 50, 50);

			// also check if there is an obstacle
			foreach(CombatObstacle obstacle in Globals.g_CurrentCombatObstacles)
			{
				Rectangle r = new Rectangle(obstacle.m_LocOnCombat, obstacle.m_Size);
				if(chrNext.IntersectsWith(r))
				{
					return false;
				}

			}
			int f_PosX   = ((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).p_FightingPosX;
			int f_PosY   = ((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).p_FightingPosY;
			Rectangle chrCurrent = new Rectangle(f_PosX, f_PosY, 50, 50);

		//if the destination is node then position is valid
			if(chrNext.IntersectsWith(chrDest))
			{
				return true;
			}

		//if this is off combat area then invalid (accouting for toolbars and whatnot)
			if(chrNext.Left < this.ClientRectangle.Left ||
				(chrNext.Right > this.ClientRectangle.Right - 200) ||
				(chrNext.Bottom > this.ClientRectangle.Bottom - 40) ||
				chrNext.Top < this.ClientRectangle.Top)
			{
				return false;
			}

		//if we find a collision abort
			foreach(BaseCharacter Target in m_AllCombatants)
			{
				Rectangle chrTarget = new Rectangle(Target.p_FightingPosX, Target.p_FightingPosY, 50, 50);
				// Combatants sharing the mover's exact location are ignored, so the mover's own
				// box never blocks its path.
				if(Target.p_IsDead==false && chrNext.IntersectsWith(chrTarget) && chrCurrent.Location != chrTarget.Location)
				{
					return false; //if intersects with something then end the madness
				}
			}

			return true;
		}

		/// <summary>
		/// Sets the combat buttons for the current combatant. It does nothing once the iterator has
		/// run past the last combatant. Monster turns disable every button.
		/// </summary>
		private void UpdatePCGUIControls()
		{

			if(m_AllCombatantsIterator < m_AllCombatants.Count)
			{
				if(((BaseCharacter)(m_AllCombatants[m_AllCombatantsIterator])).m_IsMonster == false)
				{
					//update menu options for player characters
					CombatInventoryButton.Enabled = true;

					// Melee and missile are mutually exclusive, chosen by whether the active
					// weapon is ranged, and each button's image is swapped to match its enabled
					// state.
					if(((Character)(this.m_AllCombatants[this.m_AllCombatantsIterator])).ActiveWeapon.p_Ranged == false)
					{
						CombatMeleeButton.Enabled = true;
						CombatMeleeButton.BackgroundImage = this.m_GuiPos.COMBAT_MELEE_U;
						
						CombatMissileButton.Enabled = false;
						CombatMissileButton.BackgroundImage = this.m_GuiPos.COMBAT_MISSILE_DISABLE;
					}
					else
					{
						CombatMeleeButton.Enabled = false;
						CombatMeleeButton.BackgroundImage = this.m_GuiPos.COMBAT_MELEE_DISABLE;

						CombatMissileButton.Enabled = true;
						CombatMissileButton.BackgroundImage = this.m_GuiPos.COMBAT_MISSILE_U;
					}

					// code in here to make Magic button disappear if out of MP
					if(((Character)(m_AllCombatants[m_AllCombatantsIterator])).p_CurrentMagicPoints <= 0)
					{
						CombatMagicButton.Enabled = false;
						CombatMagicButton.BackgroundImage = this.m_GuiPos.COMBAT_MAGIC_DISABLE;
					}
					else
					{
						CombatMagicButton.Enabled = true;
						CombatMagicButton.BackgroundImage = this.m_GuiPos.COMBAT_MAGIC_U;
					}
				}
				else
				{
					//disable player character options while displaying opponents labels
					CombatMagicButton.Enabled = false;
					CombatMagicButton.BackgroundImage = this.m_GuiPos.COMBAT_MAGIC_DISABLE;

					CombatMeleeButton.Enabled = false;
					CombatMeleeButton.BackgroundImage = this.m_GuiPos.COMBAT_MELEE_DISABLE;

					CombatMissileButton.Enabled = false;
					CombatMissileButton.BackgroundImage = this.m_GuiPos.COMBAT_MISSILE_DISABLE;

					CombatInventoryButton.Enabled = false;
				}
			}
		}//end update buttons
	}
