/*
 * Each frame, draws a beam with a LineRenderer from this object toward target. The beam stops at
 * the first collider a 2D raycast meets, and the explosion sprite is placed there. Anything hit
 * with a Breakable in its parents is broken. A Player is killed unless this object's own Breakable
 * is broken or LevelManager.playerNearBoss is set. The aim turns toward the target at
 * laserRotationSpeed, and every 0.048 s the explosion, beam width and start sprite get new random
 * sizes along with a camera shake.
 */
using UnityEngine;

public class Lazer : MonoBehaviour {
  public GameObject explosion;
  public GameObject laserStart;
  
  float explosionAnimateRefreshTime = 0.048f;
  float explosionAnimateRefreshTimeLeft = 0;
  public GameObject target;
  Quaternion direction;
  Vector3 explosionStartPosition;
  Vector3 explosionStartScale;
  /// <summary>
  /// Degrees per second; the default is large enough for the aim to reach the target within one
  /// frame.
  /// </summary>
  public float laserRotationSpeed = 9999999f;
  public float lazerSize = 1f;
  AudioSource source;
  // Use this for initialization
  void Start () {
    direction = TargetRot();
    explosionStartPosition = explosion.transform.localPosition;
    explosionStartScale = explosion.transform.localScale;
    source = GetComponent<AudioSource>();
  }
  
  // Update is called once per frame
  void Update () {
    direction = Quaternion.RotateTowards(direction, TargetRot(), laserRotationSpeed * Time.deltaTime);
    
    
    // The ray is as long as the distance to the target, and the mask excludes the two named
    // layers.
    var hit = Physics2D.Raycast(transform.position, direction * Vector2.right, (target.transform.position - transform.position).magnitude, ~LayerMask.GetMask("ignoreSlash", "Ignore Raycast"));
    
    Vector3 hitPoint;
    
    if (hit.collider == null) {
      // When nothing is hit, the end point lies along the current aim at the target's distance;
      // once the aim has caught up, this is the target's position.
      hitPoint = direction * (Vector2.right * (target.transform.position - transform.position).magnitude) + transform.position;
    } else {
      hitPoint = hit.point;
      
      if(hit.collider.GetComponentInParent<Breakable>() != null){
          hit.collider.GetComponentInParent<Breakable>().Break();
      }
      
      // Needs a Breakable on this same object as well, not only on the object that was hit.
      if(!GetComponent<Breakable>().IsBroken && hit.collider.GetComponentInParent<Player>() != null && !LevelManager.playerNearBoss){
          hit.collider.GetComponentInParent<Player>().Die();
      }
    }
   
    GetComponent<LineRenderer>().SetPosition(0, transform.position);
    GetComponent<LineRenderer>().SetPosition(1, hitPoint);
    
    var expPos = hitPoint + explosionStartPosition;
    // Places the explosion 10 below the hit point's z, replacing any z offset from its start
    // position.
    expPos.z = hitPoint.z - 10;
    explosion.transform.position = expPos;
    
    var doorPos = transform.position;
    doorPos.z = transform.position.z +0.1f;
    laserStart.transform.position = doorPos;

    explosionAnimateRefreshTimeLeft -= Time.deltaTime;
    // Resetting to the full period, rather than adding it, means the refresh runs at most once per
    // frame.
    if (explosionAnimateRefreshTimeLeft < 0) {
        explosionAnimateRefreshTimeLeft = explosionAnimateRefreshTime;
        
        
        explosion.transform.rotation = Quaternion.identity * Quaternion.Euler(new Vector3(0,0,Random.Range(-20f, 20f)));
        
        var newScale = explosionStartScale;
        // Stretches each axis by a random 0.8 to 1.2, with a coin flip that mirrors the sprite
        // horizontally.
        newScale.Scale(new Vector3(Random.Range(0.8f, 1.2f) * (Random.value > 0.5 ? 1 : -1),Random.Range(0.8f, 1.2f), 1));
        explosion.transform.localScale = newScale;
        
        var lineSize = lazerSize * Random.Range(0.7f, 1.3f);
        GetComponent<LineRenderer>().SetWidth(lineSize, lazerSize * Random.Range(0.7f, 1.3f));
        
        laserStart.transform.localScale = new Vector2(lineSize * 2, lineSize * 2);
        iTween.ShakePosition(Camera.main.gameObject, new Vector3(.4f, .4f, 0f), explosionAnimateRefreshTime);
    }
  }

  /// <summary>
  /// Example: a target straight above gives atan2(1, 0) = 90 degrees about z, and rotating
  /// Vector2.right by that points up.
  /// </summary>
  Quaternion TargetRot() {
    var v = target.transform.position - transform.position;

    Vector3 retv = Vector3.zero;
    retv.z = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;

    return Quaternion.Euler(retv);
  }
}
