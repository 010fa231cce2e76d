/*
 * Plays a chain of LeanTween moves on one object, with one target value and one duration per step;
 * each step starts from the previous step's completion callback. Six public entry points cover
 * world and local x, y and full Vector3 moves. Each checks the array lengths and then hands off to
 * a matching CreateNext method. That method tweens to element 0 and, on completion, recurses with
 * copies that drop the first element, until none are left. The caller's arrays are never changed.
 */
using UnityEngine;
public class LeanTweenSequence{

       public static void MoveLocalX(GameObject go, float[] xs, float[] times){
               // A length mismatch is only logged and the sequence still starts. Extra times are
               // ignored, while fewer times than positions end in an index error once the times
               // copy runs out.
               if(xs.Length != times.Length){
                       Debug.LogError("xs and times are not same length!");
               }
               
               CreateNextMoveLocalX(go, xs, times);
       }
       
       /// <summary>
       /// Example: xs {1, 3} with times {0.5, 1} moves to x = 1 over 0.5 s, then to x = 3 over 1 s.
       /// An empty xs throws at xs[0], so at least one step is needed.
       /// </summary>
       static void CreateNextMoveLocalX(GameObject go, float[] xs, float[] times){
               LeanTween.moveLocalX(go, xs[0], times[0]).setOnComplete( ()=>{
                        var newXs = RemoveIndices(xs, 0);
                        var newTimes = RemoveIndices(times, 0);
                        if(newXs.Length > 0) CreateNextMoveLocalX(go, newXs, newTimes);
               });
       }
               
               
       
       
       public static void MoveLocalY(GameObject go, float[] ys, float[] times){
               if(ys.Length != times.Length){
                       Debug.LogError("xs and times are not same length!");
               }
               CreateNextMoveLocalY(go, ys, times);
       }
       
       static void CreateNextMoveLocalY(GameObject go, float[] ys, float[] times){
               // The same chaining as CreateNextMoveLocalX, applied to local y.
               LeanTween.moveLocalY(go, ys[0], times[0]).setOnComplete( ()=>{
                        var newYs = RemoveIndices(ys, 0);
                        var newTimes = RemoveIndices(times, 0);
                        if(newYs.Length > 0) CreateNextMoveLocalY(go, newYs, newTimes);
               });
       }
               
       
       
       public static void MoveX(GameObject go, float[] xs, float[] times){
               if(xs.Length != times.Length){
                       Debug.LogError("xs and times are not same length!");
               }
               
               CreateNextMoveX(go, xs, times);
       }
       
       static void CreateNextMoveX(GameObject go, float[] xs, float[] times){
               // Tweens world x, whereas the local versions above work in the parent's space.
               LeanTween.moveX(go, xs[0], times[0]).setOnComplete( ()=>{
                        var newXs = RemoveIndices(xs, 0);
                        var newTimes = RemoveIndices(times, 0);
                        if(newXs.Length > 0) CreateNextMoveX(go, newXs, newTimes);
               });
       }
               
               
       
       
       public static void MoveY(GameObject go, float[] ys, float[] times){
               if(ys.Length != times.Length){
                       Debug.LogError("xs and times are not same length!");
               }
               CreateNextMoveY(go, ys, times);
       }
       
       static void CreateNextMoveY(GameObject go, float[] ys, float[] times){
               LeanTween.moveY(go, ys[0], times[0]).setOnComplete( ()=>{
                        var newYs = RemoveIndices(ys, 0);
                        var newTimes = RemoveIndices(times, 0);
                        if(newYs.Length > 0) CreateNextMoveY(go, newYs, newTimes);
               });
       }
       //MoveLocal
       //Vec3Arr
       public static void MoveLocal(GameObject go, Vector3[] vecs, float[] times){
               if(vecs.Length != times.Length){
                       Debug.LogError("xs and times are not same length!");
               }
               CreateNextMoveLocal(go, vecs, times);
       }
       
       static void CreateNextMoveLocal(GameObject go, Vector3[] vecs, float[] times){
               LeanTween.moveLocal(go, vecs[0], times[0]).setOnComplete( ()=>{
                        var newVecs = RemoveIndices(vecs, 0);
                        var newTimes = RemoveIndices(times, 0);
                        if(newVecs.Length > 0) CreateNextMoveLocal(go, newVecs, newTimes);
               });
       }
       //CreateNextMoveLocal
       //Move
       //Vec3Arr
       public static void Move(GameObject go, Vector3[] vecs, float[] times){
               // World-space counterpart of MoveLocal.
               if(vecs.Length != times.Length){
                       Debug.LogError("xs and times are not same length!");
               }
               CreateNextMove(go, vecs, times);
       }
       
       static void CreateNextMove(GameObject go, Vector3[] vecs, float[] times){
               LeanTween.move(go, vecs[0], times[0]).setOnComplete( ()=>{
                        var newVecs = RemoveIndices(vecs, 0);
                        var newTimes = RemoveIndices(times, 0);
                        if(newVecs.Length > 0) CreateNextMove(go, newVecs, newTimes);
               });
       }
       //CreateNextMove

       
       //Tools
       private static float[] RemoveIndices(float[] IndicesArray, int RemoveAt){
               // Copies every element except the one at RemoveAt into an array one shorter: {4, 5,
               // 6} with RemoveAt 0 gives {5, 6}. An empty input cannot be shortened and throws
               // when the new array is sized.
               float[] newIndicesArray = new float[IndicesArray.Length-1];
               
               int i = 0;
               int j = 0;
               // Once RemoveAt has been passed, j runs one behind i, which closes the gap.
               while (i < IndicesArray.Length)
               {
                   if(i != RemoveAt)
                   {
                       newIndicesArray[j] = IndicesArray[i];
                       j++;
                   }
                   i++;
               }
               
               return newIndicesArray;
   }
   
   private static Vector3[] RemoveIndices(Vector3[] IndicesArray, int RemoveAt){
               // The Vector3 overload of the same copy, used by Move and MoveLocal.
               Vector3[] newIndicesArray = new Vector3[IndicesArray.Length-1];
               
               int i = 0;
               int j = 0;
               while (i < IndicesArray.Length)
               {
                   if(i != RemoveAt)
                   {
                       newIndicesArray[j] = IndicesArray[i];
                       j++;
                   }
                   i++;
               }
               
               return newIndicesArray;
   }
}
