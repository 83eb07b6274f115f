/*
 * Shows one loot item's icon and reports its pickup. Setting Loot reloads the sprite from
 * AssetLoader, and a collider tagged Player plays the collect animation and raises the
 * loot-collected event.
 */
using UnityEngine;

public class LootComponent: MonoBehaviour
{
  public SpriteRenderer iconRenderer;

  public Loot Loot
  {
    get
    {
      return mLoot;
    }
    set
    {
      mLoot = value;
      RefreshDisplay();
    }
  }

  private Loot mLoot;
  private Animator mAnimator;

  private void Awake()
  {
    mAnimator = GetComponent<Animator>();
  }

  public void Reset()
  {
    mAnimator.Play("Idle");
    // The tiny update applies the Idle state now instead of on the next frame.
    mAnimator.Update(float.Epsilon); // force update animator
  }

  private void OnTriggerEnter2D(Collider2D other)
  {
    // With no item set, a touch neither animates nor raises the event.
    if(mLoot == null)
      return;

    if (other.gameObject.CompareTag("Player"))
    {
      mAnimator.Play("Collecting");
      GameEventManager.TriggerOnLootCollected(this.Loot);
    }
  }

  private void RefreshDisplay()
  {
    if(mLoot == null)
      return;

    iconRenderer.sprite = AssetLoader.GetSprite(mLoot);
  }

}
