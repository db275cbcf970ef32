using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#region Script

/// <summary>
/// Looks for targets every 0.2 seconds within a radius and cone, and reports those not behind
/// obstacles.
/// </summary>
[RequireComponent(typeof(EnemigoBase))]
public class FieldOfView : MonoBehaviour
{

    public float viewRadius;
    [Range(0, 360)]
    public float viewAngle;

    [SerializeField] private LayerMask ly_target;
    [SerializeField] private LayerMask ly_Obstaculo;

    public List<Transform> visibleTarget;

    private EnemigoBase enemigo;
    private void Start()
    {
        enemigo = GetComponent<EnemigoBase>();
        // Checking at intervals instead of every frame keeps the physics queries cheap.
        StartCoroutine(FindTargetsWithDelay(.2f));
    }

    #region Metodes

    //Metodo para repetir la busqueda de objeto
    IEnumerator FindTargetsWithDelay(float delay)
    {
        while (true)
        {
            yield return new WaitForSeconds(delay);
            FindVisibleTargets();
        }
    }

    void FindVisibleTargets()
    {
        visibleTarget.Clear();

        Collider[] targetsInViewRadius = Physics.OverlapSphere(transform.position, viewRadius, ly_target);

        foreach (var target in targetsInViewRadius)
        {
            Transform trgt = target.transform;
            Vector3 dirToTarget = (trgt.position - transform.position).normalized;

            // The half angle is used, so for example a viewAngle of 90 covers 45 degrees on each
            // side.
            if (Vector3.Angle(transform.forward, dirToTarget) < viewAngle / 2)
            {
                float distanceToTarget = Vector3.Distance(transform.position, trgt.position);

                // The 0.2 radius sphere cast stops thin gaps from giving sight; anything on the
                // obstacle layer blocks it.
                if (!Physics.SphereCast(transform.position, 0.2f, dirToTarget, out RaycastHit hit, distanceToTarget, ly_Obstaculo))
                {
                    visibleTarget.Add(trgt);
                    enemigo.EnemigoVisto(trgt);
                }
            }
        }
    }

    /// <summary>
    /// Turns a yaw angle into a flat direction; a local angle is offset by the object's yaw.
    /// </summary>
    public Vector3 DirFromAngle(float angleInDegrees, bool angleIsGlobal)
    {
        if (!angleIsGlobal)
        {
            angleInDegrees += transform.eulerAngles.y;
        }
        // Sin goes to X and Cos to Z, so 0 degrees points along +Z and 90 along +X.
        return new Vector3(Mathf.Sin(angleInDegrees * Mathf.Deg2Rad), 0, Mathf.Cos(angleInDegrees * Mathf.Deg2Rad));
    }
    #endregion
}
#endregion
