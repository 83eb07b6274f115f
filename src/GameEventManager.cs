/// <summary>
/// The events of a run. Components subscribe in OnEnable and unsubscribe in OnDisable.
/// </summary>
public static class GameEventManager
{
	#region Events

	/// <summary>
	/// GameEvent carries nothing; each of the other delegates hands its handlers the component or
	/// object the event is about.
	/// </summary>
	public delegate void GameEvent();
	public delegate void GateEvent(GateComponent gateComponent);
	public delegate void HoleEvent(HoleComponent holeComponent);
	public delegate void BarrierEvent(ElectricBarrierComponent barrierComponent);
	public delegate void LootEvent(Loot loot);
	public delegate void SymbolEvent(Symbol symbol);

	/// <summary>
	/// Being static, these events keep their subscribers across scene loads until each one removes
	/// itself.
	/// </summary>
	public static event GameEvent OnGameStart;
	public static event GameEvent OnGamePause;
	public static event GameEvent OnGameResume;
	public static event GameEvent OnGameOver;
	/// <summary>
	/// Passed and failed share GateEvent, so one handler method can serve both.
	/// </summary>
	public static event GateEvent OnGatePassed;
	public static event GateEvent OnGateFailed;
	public static event HoleEvent OnHoleCollided;
	public static event BarrierEvent OnBarrierCollided;
	public static event LootEvent OnLootCollected;
	public static event SymbolEvent OnHeroSymbolChange;

	#endregion

	#region Triggers

	/// <summary>
	/// Each trigger checks for subscribers first, since invoking an event that has none throws a
	/// NullReferenceException. The handlers then run synchronously in subscription order, and one
	/// that throws stops those after it.
	/// </summary>
	public static void TriggerGameStart()
	{
		if (OnGameStart != null)
			OnGameStart();
	}

	public static void TriggerGamePause()
	{
		if (OnGamePause != null)
			OnGamePause();
	}

	public static void TriggerGameResume()
	{
		if (OnGameResume != null)
			OnGameResume();
	}

	public static void TriggerGameOver()
	{
		if (OnGameOver != null)
			OnGameOver();
	}

	public static void TriggerOnGatePassed(GateComponent gateComponent)
	{
		if (OnGatePassed != null)
			OnGatePassed(gateComponent);
	}

	public static void TriggerOnGateFailed(GateComponent gateComponent)
	{
		if (OnGateFailed != null)
			OnGateFailed(gateComponent);
	}

	public static void TriggerOnHoleCollided(HoleComponent holeComponent)
	{
		if (OnHoleCollided != null)
			OnHoleCollided(holeComponent);
	}

	/// <summary>
	/// Raised by ElectricBarrierComponent when a collider tagged Player enters its trigger.
	/// </summary>
	public static void TriggerOnBarrierCollided(ElectricBarrierComponent barrierComponent)
	{
		if (OnBarrierCollided != null)
			OnBarrierCollided(barrierComponent);
	}

	public static void TriggerOnLootCollected(Loot loot)
	{
		if (OnLootCollected != null)
			OnLootCollected(loot);
	}

	#endregion
}
