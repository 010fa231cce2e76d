/*
 * Adds chainable shortcuts to GameObject for reading and setting position components, scale,
 * alpha, parent, sprite and shader, plus child lookup and combined bounds. Setters copy the
 * transform's Vector3, change one component and assign it back, since Unity returns position and
 * scale by value. Each setter returns the same GameObject so that calls can be chained. Overloads
 * with a bool local choose between position and localPosition; those without it use world space.
 */
using UnityEngine;
using DG.Tweening;

public static class GameObjectExtensions {
        #region position
        // x
        public static float x (this GameObject go) {
                return go.transform.position.x;
        }
        /// <summary>
        /// Example: x(5) on an object at (1, 2, 3) leaves it at (5, 2, 3).
        /// </summary>
        public static GameObject x (this GameObject go, float value) {
                var p = go.transform.position;
                p.x = value;
                go.transform.position = p;
                return go;
        }


        public static GameObject scaleX (this GameObject go, float value) {
                var p = go.transform.localScale;
                p.x = value;
                go.transform.localScale = p;
                return go;
        }

        public static float scaleX (this GameObject go) {
                return go.transform.localScale.x;
        }

        /// <summary>
        /// Negates the x scale, so calling it twice restores the original facing.
        /// </summary>
        public static GameObject flipX (this GameObject go) {
                go.scaleX(-go.scaleX());
                return go;
        }

        public static float zLocal (this GameObject go) {
                return go.transform.localPosition.z;
        }
        public static GameObject zLocal (this GameObject go, float value) {
                var p = go.transform.localPosition;
                p.z = value;
                go.transform.localPosition = p;
                return go;
        }



        public static float xLocal (this GameObject go) {
                return go.transform.localPosition.x;
        }
        public static GameObject xLocal (this GameObject go, float value) {
                var p = go.transform.localPosition;
                p.x = value;
                go.transform.localPosition = p;
                return go;
        }


        // y
        public static float y (this GameObject go) {
                return go.transform.position.y;
        }

        public static GameObject y (this GameObject go, float value) {
                var p = go.transform.position;
                p.y = value;
                go.transform.position = p;
                return go;
        }


        public static float yLocal (this GameObject go) {
                return go.transform.localPosition.y;
        }
        public static GameObject yLocal (this GameObject go, float value) {
                var p = go.transform.localPosition;
                p.y = value;
                go.transform.localPosition = p;
                return go;
        }



        public static Vector2 posLocal (this GameObject go) {
                return go.transform.localPosition;
        }

        /// <summary>
        /// The Vector2 converts to a Vector3 with z = 0, so this also resets local z, unlike pos(x,
        /// y, true), which keeps it.
        /// </summary>
        public static GameObject posLocal (this GameObject go, float x, float y) {
                go.transform.localPosition = new Vector2(x, y);
                return go;
        }


        // pos2
        public static Vector2 pos (this GameObject go) {
                return go.transform.position;
        }

        /// <summary>
        /// Keeps the current world z.
        /// </summary>
        public static GameObject pos (this GameObject go, float x, float y) {
                return go.pos(x, y, false);
        }
        /// <summary>
        /// Each branch reads and writes the same space, so the unchanged z comes from that space.
        /// </summary>
        public static GameObject pos (this GameObject go, float x, float y, bool local) {
                var p = local ? go.transform.localPosition : go.transform.position;
                p.x = x;
                p.y = y;
                if (local)
                        go.transform.localPosition = p;
                else
                        go.transform.position = p;

                return go;
        }

        /// <summary>
        /// Zeroes world x and y but keeps the current z.
        /// </summary>
        public static GameObject resetPos2 (this GameObject go) {
                go.transform.position = new Vector3(0, 0, go.transform.position.z);
                return go;
        }


        public static GameObject resetPos2 (this GameObject go, bool local) {
                if (local)
                        go.transform.localPosition = new Vector3(0, 0, go.transform.localPosition.z);
                else
                        go.transform.position = new Vector3(0, 0, go.transform.position.z);

                return go;
        }

        /// <summary>
        /// Unlike resetPos2, also sets z to zero.
        /// </summary>
        public static GameObject resetPos (this GameObject go) {
                go.transform.position = new Vector3(0, 0, 0);
                return go;
        }

        public static GameObject resetPosLocal (this GameObject go) {
                go.transform.localPosition = new Vector3(0, 0, 0);
                return go;
        }





        // z
        public static float z (this GameObject go) {
                return go.transform.position.z;
        }

        public static GameObject z (this GameObject go, float value) {
                return go.z(value, false);
        }
        /// <summary>
        /// With local true, only localPosition.z changes and x and y stay as they are.
        /// </summary>
        public static GameObject z (this GameObject go, float value, bool local) {
                var p = local ? go.transform.localPosition : go.transform.position;
                p.z = value;
                if (local)
                        go.transform.localPosition = p;
                else
                        go.transform.position = p;
                return go;
        }
        #endregion

        #region alpha
        /// <summary>
        /// Reading renderer.material gives this object its own material instance in Unity.
        /// </summary>
        public static float alpha (this GameObject go) {
                return go.renderer.material.color.a;
        }


        // alpha
        public static GameObject alpha (this GameObject go, float value) {
                return go.alpha(value, false);
        }
        /// <summary>
        /// Sets alpha on the Renderer's material colour and on a TextMesh colour when either is
        /// present. With children true, it recurses into direct children that have a Renderer; a
        /// child without one is skipped along with its descendants.
        /// </summary>
        public static GameObject alpha (this GameObject go, float value, bool children) {
                if (go.GetComponent<Renderer>() != null) {
                        var c = go.renderer.material.color;
                        c.a = value;
                        go.renderer.material.color = c;
                }

                var l = go.GetComponent<TextMesh>();
                if (l != null) {
                        var c = l.color;
                        c.a = value;
                        l.color = c;
                }

                if (!children)
                        return go;
                foreach (Transform child in go.transform) {
                        if (child.GetComponent<Renderer>() != null)
                                child.gameObject.alpha(value, true);
                }

                return go;
        }
        #endregion

        #region utils
        /// <summary>
        /// Shifts world x only: dx = 2 from x = 1 gives x = 3.
        /// </summary>
        public static GameObject moveBy (this GameObject go, float dx) {
                go.x(go.x() + dx);
                return go;
        }

        public static GameObject parent (this GameObject go) {
                var parent = go.transform.parent;
                if (parent == null) return null;
                return parent.gameObject;
        }

        /// <summary>
        /// Passing null detaches the object to the scene root.
        /// </summary>
        public static GameObject parent (this GameObject go, GameObject parent) {
                if (parent == null)
                        go.transform.parent = null;
                else
                        go.transform.parent = parent.transform;
                return go;
        }

        /// <summary>
        /// Unity carries out Destroy later in the frame, so the hierarchy does not change while
        /// this loop walks it.
        /// </summary>
        public static GameObject removeChildren (this GameObject go) {
                foreach (Transform child in go.transform) {
                        Object.Destroy(child.gameObject);
                }
                return go;
        }

        /// <summary>
        /// Builds one box around the renderers of the direct children only. It starts from the
        /// average of their centres and then grows to enclose each child's bounds. Every direct
        /// child needs a renderer, and there must be at least one child for the average.
        /// </summary>
        public static Bounds bounds (this GameObject go) {
                Vector3 center = Vector3.zero;
                foreach (Transform child in go.transform) {
                        center += child.gameObject.renderer.bounds.center;
                }

                // Example: child centres at x 0 and 4 give a starting centre of x 2 before the box
                // grows.
                center /= go.transform.childCount; //center is average center of children

                //Now you have center, you can encapsulate
                Bounds bounds = new Bounds(center, Vector3.zero);
                foreach (Transform child in go.transform) {
                        bounds.Encapsulate(child.gameObject.renderer.bounds);
                }
                return bounds;
        }


        /// <summary>
        /// Goes through renderer.material, so, as with alpha, it works on this object's material
        /// instance.
        /// </summary>
        public static Shader shader (this GameObject go) {
                return go.renderer.material.shader;
        }

        public static GameObject shader (this GameObject go, Shader shader) {
                go.renderer.material.shader = shader;
                return go;
        }

        /// <summary>
        /// Requires a SpriteRenderer on the object itself, not on a child.
        /// </summary>
        public static Sprite sprite (this GameObject go) {
                return go.GetComponent<SpriteRenderer>().sprite;
        }

        public static GameObject sprite (this GameObject go, Sprite sprite) {
                go.GetComponent<SpriteRenderer>().sprite = sprite;
                return go;
        }






        /// <summary>
        /// The index counts direct children in sibling order; an index past the last child, or
        /// below zero, returns null.
        /// </summary>
        public static GameObject child (this GameObject go, int index) {

                var i = 0;
                foreach (Transform child in go.transform) {
                        if (index == i) {
                                return child.gameObject;
                        }
                        i++;
                }

                return null;
        }
        #endregion
}
