/*
 * Copies the world position and rotation of each child, in child order, into a list at Start.
 * Callers can then find the point nearest to a position or step to the following point, which
 * wraps to the first point when loopedPath is set.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class sparklePathPoint{
	
	public Vector3 position = Vector3.zero;
	public Quaternion rotation = Quaternion.identity;
	
}


[System.Serializable]
public class SparklePath : MonoBehaviour {
	
	List<sparklePathPoint> pathPoints = new List<sparklePathPoint>();
	
	public bool loopedPath = true;
	
	
	void Start () {
		gatherPoints();
	}
	
	//загрузка данных пути из дочернего материнского объекта
	public void gatherPoints(){
		
		// Clearing first lets gatherPoints run again after the children move without adding the
		// points twice.
		pathPoints.Clear();
		
		int coutn = transform.childCount;
		
		for(int h=0;h<coutn;h++){
			sparklePathPoint nPoint = new sparklePathPoint();
			nPoint.position = transform.GetChild(h).position;
			nPoint.rotation = transform.GetChild(h).rotation;
				
			pathPoints.Add(nPoint);
		}
		
	}
	
	
	//найти ближайшую точку к позиции
	public sparklePathPoint closestPoint(Vector3 toPosition){
		
		float lastMinDist = float.PositiveInfinity;
		int lastMinIndex = -1;
		
		for(int h=0;h<pathPoints.Count;h++){
			
			sparklePathPoint point = pathPoints[h];
			
			float newDist = Vector3.Distance(point.position,toPosition);
				
			// Using <= means that among equally near points the last one in the list wins.
			if(newDist <= lastMinDist){
				lastMinDist = newDist;
					
				lastMinIndex = pathPoints.IndexOf(point);
			}
		}
		
		return pathPoints[lastMinIndex];
	}
	
	public sparklePathPoint nextPoint(int currPointID){
		int newPointID = currPointID;
		
		
		// At the last index a looped path wraps to 0 and an open path stays put: with 4 points, ID
		// 3 gives point 0 or point 3.
		if(newPointID < pathPoints.Count-1){
			newPointID++;
		}else 
		if(loopedPath){
			newPointID = 0;
		}
		
		return pathPoints[newPointID];
	}
	
	public sparklePathPoint nextPoint(sparklePathPoint currPoint){
		// A point that is not in the list gives IndexOf -1, which advances to the first point.
		int newPointID = pathPoints.IndexOf(currPoint);
		
		if(newPointID < pathPoints.Count-1){
			newPointID++;
		}else 
		if(loopedPath){
			newPointID = 0;
		}
		
		return pathPoints[newPointID];
	}
}
