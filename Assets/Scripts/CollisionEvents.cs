/*
 * Relays the six Unity 2D collision and trigger messages that this object receives to public
 * delegate fields, so other scripts can react without adding their own component here. Each
 * handler calls its delegate only when something is attached. Subscribers should use +=, because
 * assigning with = replaces every handler already attached.
 */
using UnityEngine;

using System;

public class CollisionEvents : MonoBehaviour
{
        /// <summary>
        /// The collision delegates receive full contact data; the trigger delegates below receive
        /// only the other collider.
        /// </summary>
        public Action<Collision2D> CollisionEnter;
        public Action<Collision2D> CollisionExit;
        public Action<Collision2D> CollisionStay;
        public Action<Collider2D> TriggerEnter;
        public Action<Collider2D> TriggerExit;
        public Action<Collider2D> TriggerStay;

        void OnCollisionEnter2D(Collision2D collisionInfo)
        {
                // if this object has registered to the event
                // then invoke it
                if (CollisionEnter != null)
                        CollisionEnter(collisionInfo);
        }

        void OnCollisionExit2D(Collision2D collisionInfo)
        {
                if (CollisionExit != null)
                        CollisionExit(collisionInfo);
        }

        void OnCollisionStay2D(Collision2D collisionInfo)
        {
                if (CollisionStay != null)
                        CollisionStay(collisionInfo);
        }


        void OnTriggerEnter2D(Collider2D other)
        {
                if (TriggerEnter != null)
                        TriggerEnter(other);
        }

        void OnTriggerExit2D(Collider2D other)
        {
                if (TriggerExit != null)
                        TriggerExit(other);
        }

        void OnTriggerStay2D(Collider2D other)
        {
                if (TriggerStay != null)
                        TriggerStay(other);
        }
}
