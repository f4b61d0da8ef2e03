/*
 * Drives a 2D zombie that finds the tagged player, chases it on a NavMesh, attacks at close range
 * and dies after enough damage. Update sets detection range and speed from the player's sanity,
 * then chases, attacks or forgets the player. The attack and animation coroutines share
 * isAttacking, currentSprites and frameIndex with Update. Sprites come from twelve directional
 * arrays, picked by the dominant axis toward the player.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class ZombieEnemy : MonoBehaviour
{
 private NavMeshAgent agent;
 [SerializeField] private Transform target;
 private Vector3 startPosition;

 public Sprite[] idleDownSprites, idleUpSprites, idleLeftSprites, idleRightSprites;
 public Sprite[] walkDownSprites, walkUpSprites, walkLeftSprites, walkRightSprites;
 public Sprite[] attackDownSprites, attackUpSprites, attackLeftSprites, attackRightSprites;

 public SpriteRenderer spriteRenderer;
 private PlayerScript playerScript;
 private bool isAttacking = false;
 private bool isAnimating = false;
 private int frameIndex = 0;
 private Sprite[] currentSprites;
 private float detectionRadius = 5f;
 private float stopDistance = 1.0f;
 private float forgetDistance = 5f;
 [SerializeField] private int health = 100;


 private void Start()
 {
  agent = GetComponent<NavMeshAgent>();
  // Keeps the agent from rotating the transform or aligning it to the 3D up axis, so the sprite
  // stays flat.
  agent.updateRotation = false;
  agent.updateUpAxis = false;
  startPosition = transform.position;
  if (target == null)
  {
   FindPlayer();
  }
  if (target != null)
  {
   playerScript = target.GetComponent<PlayerScript>();
  }

  if (spriteRenderer == null)
  {
   spriteRenderer = GetComponent<SpriteRenderer>();
  }
 }

 private void Update()
 {

  if (isDead)
  {
   return;
  }

  // FindPlayer only succeeds within detectionRadius, so a lost player is picked up again once
  // close enough.
  if (target == null)
  {
   FindPlayer();
   return;
  }

  if (playerScript != null && playerScript.health <= 0)
  {
   ForgetPlayer();
   return;
  }

  // Low sanity widens detection: 5 above 50, 6.25 between 20 and 50, and 11.5 at 20 or below. Only
  // the outer tiers set speed, so the middle tier keeps whichever speed was set last.
  if (playerScript.sanity >= 50)
  {
   detectionRadius = 5f;
   agent.speed = 1f;
   forgetDistance = 5f;
   Debug.Log("Seš v ok zatim, 1.25 na on yo ass");
  }
  else if (playerScript.sanity < 50 && playerScript.sanity > 20)
  {
   detectionRadius = 5f * 1.25f;
   forgetDistance = 5f * 1.25f;
   Debug.Log("Seš v ok zatim, 1.25 na on yo ass");
  }
  else if (playerScript.sanity <= 20)
  {
   detectionRadius = 5f * 2.3f;
   forgetDistance = 5f * 2.3f;
   agent.speed = 1f * 2;

   Debug.Log("Seš v prdeli, 2.3 na on yo ass");
  }



  // Distance ignores z. Both radii hold the same value in every tier, so any distance not beyond
  // forgetDistance reaches the chase or attack branch.
  float distanceToPlayer = Vector2.Distance(transform.position, target.position);

  if (distanceToPlayer > forgetDistance)
  {
   ForgetPlayer();
  }
  else if (distanceToPlayer <= detectionRadius)
  {
   if (distanceToPlayer < stopDistance && !isAttacking)
   {
    StartCoroutine(AttackPlayer());
   }
   else
   {
    agent.isStopped = false;
    agent.SetDestination(target.position);
   }
  }

  UpdateAnimation();
 }


 private void UpdateAnimation()
 {
  if (target == null || spriteRenderer == null)
  {
   return;
  }

  Vector2 direction = (target.position - transform.position).normalized;

  if (isAttacking)
  {
   currentSprites = GetAttackSprites(direction);
  }
  else if (agent.velocity.magnitude > 0)
  {
   currentSprites = GetWalkSprites(direction);
  }
  else
  {
   currentSprites = GetIdleSprites(direction);
  }

  if (currentSprites == null || currentSprites.Length == 0)
  {
   Debug.LogError("Chybí animace pro zombie!");
   return;
  }

  if (!isAnimating)
  {
   StartCoroutine(AnimationLoop());
  }
 }

 /// <summary>
 /// Shows one frame every 0.2 s from whatever currentSprites holds at that moment, so a new set
 /// takes effect on the next frame. The modulo keeps frameIndex in range when a shorter set
 /// replaces a longer one: index 3 on a two-frame set shows frame 1. The loop exits once the agent
 /// is still and not attacking.
 /// </summary>
 IEnumerator AnimationLoop()
 {
  isAnimating = true;

  while (currentSprites != null && currentSprites.Length > 0)
  {
   spriteRenderer.sprite = currentSprites[frameIndex % currentSprites.Length];
   frameIndex = (frameIndex + 1) % currentSprites.Length;
   yield return new WaitForSeconds(0.2f);

   if (agent.velocity.magnitude == 0 && !isAttacking)
   {
    break;
   }
  }

  isAnimating = false;
 }

 /// <summary>
 /// Freezes the agent and the player, plays the full attack animation, then deals damage.
 /// Random.Range(-4, 2) on ints excludes 2, so damage is 11 to 16. Player speed is then set to a
 /// fixed 2, and 0.5 s passes before isAttacking clears and another attack can start.
 /// </summary>
 IEnumerator AttackPlayer()
 {
  isAttacking = true;
  agent.isStopped = true;
  agent.velocity = Vector3.zero;

  if (playerScript != null)
  {
   playerScript.moveSpeed = 0f;
  }

  yield return StartCoroutine(AttackAnimation());

  if (playerScript != null)
  {
   playerScript.TakeDamage(15+ Random.Range(-4, 2));
   playerScript.moveSpeed = 2f; 
  }

  yield return new WaitForSeconds(0.5f);
  isAttacking = false;
  agent.isStopped = false;
  UpdateAnimation();

  if (target != null)
  {
   agent.SetDestination(target.position);
  }
 }

 IEnumerator AttackAnimation()
 {
  Vector2 direction = (target.position - transform.position).normalized;
  currentSprites = GetAttackSprites(direction);
  frameIndex = 0;

  for (int i = 0; i < currentSprites.Length; i++)
  {
   spriteRenderer.sprite = currentSprites[i];
   yield return new WaitForSeconds(0.2f);
  }
 }

 /// <summary>
 /// Drops the target and its script so Update goes back to searching, and shows walk frames facing
 /// the start position while the agent stays stopped.
 /// </summary>
 private void ForgetPlayer()
 {
  Debug.Log("Zombie zapomněla na hráče a vrací se na startovní pozici!");
  target = null;
  playerScript = null;
  agent.isStopped = true;
  agent.velocity = Vector3.zero;
  Vector2 direction = (startPosition - transform.position).normalized;
  currentSprites = GetWalkSprites(direction);
  if (!isAnimating)
  {
   StartCoroutine(AnimationLoop());
  }
 }

 void FindPlayer()
 {
  GameObject player = GameObject.FindGameObjectWithTag("Player");

  if (player != null && Vector2.Distance(transform.position, player.transform.position) <= detectionRadius)
  { 
   target = player.transform;
   playerScript = player.GetComponent<PlayerScript>();
   Debug.Log("Zombie znovu vidí hráče!");
  }
 }

 /// <summary>
 /// The larger of |x| and |y| picks the axis. A tie or a zero vector falls to the vertical sets,
 /// and zero picks down.
 /// </summary>
 Sprite[] GetAttackSprites(Vector2 direction)
 {
  if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
  {
   return direction.x > 0 ? attackRightSprites : attackLeftSprites;
  }
  return direction.y > 0 ? attackUpSprites : attackDownSprites;
 }

 Sprite[] GetWalkSprites(Vector2 direction)
 {
  if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
  {
   return direction.x > 0 ? walkRightSprites : walkLeftSprites;
  }
  return direction.y > 0 ? walkUpSprites : walkDownSprites;
 }

 Sprite[] GetIdleSprites(Vector2 direction)
 {
  if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
  {
   return direction.x > 0 ? idleRightSprites : idleLeftSprites;
  }
  return direction.y > 0 ? idleUpSprites : idleDownSprites;
 }


 /// <summary>
 /// Hits after death are ignored; Die runs once health reaches zero or below.
 /// </summary>
 public void TakeDamage(int damage)
 {
  if (isDead)
  {
   return;
  }

  health -= damage;
  if (health <= 0)
  {
   Die();
  }
 }

 bool isDead = false;
 private void Die()
 {
  spriteRenderer.sprite = deathSprite;
  isDead = true;
  agent.isStopped = true;
  agent.velocity = Vector3.zero;
  // The death sprite stays visible for two seconds before the object is destroyed.
  Destroy(gameObject, 2f);
 }

 [SerializeField] private Sprite deathSprite;


}
