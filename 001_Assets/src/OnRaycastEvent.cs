/*
 * A handler given the Collider2D a raycast hit, plus any additional data.
 */
using UnityEngine;

public delegate void OnRaycastEvent(Collider2D hit, object additionalData);
