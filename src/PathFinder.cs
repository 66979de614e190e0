using System.Collections.Generic;

public sealed partial class PathFinder {
	/// <summary>
	/// Defaults: empty blocked table, 8 directions, no extra block test, constant progress curve.
	/// Width, height, max step and weight stay zero until set, and max step zero makes FindPath and
	/// FindDepthFirstPath add no cells.
	/// </summary>
	public PathFinder() {
        SetBlockedCells(new Dictionary<ulong, bool>());	// 阻挡表
        SetDiagonal(true);                           	// 允许斜向
        SetBlockCheck(o => false);                     	// 不阻挡
        SetHeuristic(Heuristics.WeightedDistance);      // 预估函数
        SetProgressCurve(CostModels.ConstantCost);      // 日常权重配置

        // Order matters: indices 0-3 are the straight moves and 4-7 the diagonals, so code can
        // test dir < 4 for a straight move, and taking the first 4 entries gives 4-way movement.
        directions = new Point[] {
            new Point( 0, 1,0),// up 上
            new Point( 1, 0,0),// right 右
            new Point( 0,-1,0),// down 下
            new Point(-1, 0,0),// left 左
            new Point(-1,-1,0),// left-down 左下
            new Point( 1, 1,0),// right-up 右上
            new Point(-1, 1,0),// left-up 左上
            new Point( 1,-1,0),// right-down 右下
        };
    }

    public HeuristicFunction GetHeuristic() {						// 预估函数处理器
        return heuristic;
    }
    public void SetHeuristic(HeuristicFunction value) {				// 预估函数处理器
        heuristic = value; }

    public BlockPredicate GetBlockCheck() {							// 阻挡点处理器
        return blockCheck;
    }
    public void SetBlockCheck(BlockPredicate value) {				// 阻挡点处理器
        blockCheck = value; }

    public ProgressCurve GetProgressCurve() {						// 权重调整处理器
        return progressCurve;
    }
    public void SetProgressCurve(ProgressCurve value) {				// 权重调整处理器
        progressCurve = value; }

    public Dictionary<ulong, bool> GetBlockedCells() {				// 阻挡点表
        return blockedCells;
    }
    public void SetBlockedCells(Dictionary<ulong, bool> value) {	// 阻挡点表
        blockedCells = value; }

    uint GetWidth() {												// 世界宽
        return width; }
    void SetWidth(uint value) {										// 世界宽
        width = value; }
    uint GetHeight(){												// 世界高
        return height; }
    void SetHeight(uint value) {									// 世界高
        height = value; }
    public uint GetMaxStep(){										// 最大步长
        return maxStep; }
    public void SetMaxStep(uint value) {							// 最大步长
        maxStep = value; }

    public float GetWeight() {										// 权重
        return weight;
    }
    public void SetWeight(float value) {							// 权重
        weight = value; }

    uint GetNeighborCount() {										// 邻居转向数量(最大8. 一个格子 4斜, 4直)
        return  neighborCount; }
	void SetNeighborCount(uint value) {								// 邻居转向数量(最大8. 一个格子 4斜, 4直)
        neighborCount = value; }

    public void SetDiagonal(bool diagonal) {						// 是否斜向
        SetNeighborCount((uint)(diagonal ? 8 : 4)); }
    public void SetMapSize(uint mapWidth, uint mapHeight) {			// 世界宽高
        SetWidth(mapWidth);											// 宽
        SetHeight(mapHeight);										// 高
    }

    public void BlockCell(Point cell) {								// 增加阻挡
        // Dictionary.Add throws if the cell is already blocked; blocking the same cell twice is an
        // error.
        GetBlockedCells().Add(cell.ToKey(), true); }
    public void UnblockCell(Point cell) {							// 放行
        GetBlockedCells().Remove(cell.ToKey()); }
    public void ClearBlockedCells() {								// 清空
        GetBlockedCells().Clear();
    }

    bool IsBlocked(Point cell) {									// 检查点
        bool blocked;
        // The bounds use '>' rather than '>=', so x == width and y == height count as inside the
        // map. Coordinates run 0..width and 0..height inclusive.
        if (   cell.GetX() < 0 || cell.GetX() > GetWidth() 			// 越界检查
            || cell.GetY() < 0 || cell.GetY() > GetHeight() 
            || GetBlockedCells().TryGetValue(cell.ToKey(), out blocked) 	// 阻挡检查
            || GetBlockCheck()(cell)) {								// 代理检查
            return true;
        }
        return false;
    }

    /// <summary>
    /// The search runs backwards from end towards start, so following parents from the found node
    /// gives a list that begins at start and ends at end. If either endpoint is blocked it returns
    /// default(WorldState) with a null path.
    /// </summary>
    public WorldState FindPath(Point start, Point end) {			// 寻路
        var current = null as SearchNode;							// 当前节点, 只用于回溯时循环查找
        var path = new List<Point>();								// 待返回路径
        if (IsBlocked(start) || IsBlocked(end))                   	// 起止点存在阻挡
        {     
            return default(WorldState);              				// 阻挡
        }

        var found = false;											// 是否找到
        var costSet = new HashSet<Point>();							// 成本表(仅 G 或 GH 小的key)

        // The capacity width*height is cast to int, so a very large map overflows the cast.
        var open = new ItemCollection<SearchNode>((int)(GetWidth() * GetHeight()));	// 已知路径表

        var root = new SearchNode();
        root.SetPosition(end);										// 起点反向寻路
        var visited = new Dictionary<ulong, SearchNode>();			// 遍历过的点(扩展前)
        var tree = new Dictionary<ulong, SearchNode>();				// 探索树(扩展后)
        open.Add(root);

        var maxSteps = GetWidth() * GetHeight();					// 最大次数
        var step = 0u;												// 步数
        var depth = 0;												// 深度. 统计最大深度
        do {
            // 深度统计
            if (open.Count > depth) {
                depth = open.Count; }

            // 取出没有探索过的点准备向下探索
            current = open.Dequeue();
            var position = current.GetPosition();

            // 移出成本表
            costSet.Remove(position);

            // 遍历过的点
            visited[position.ToKey()] = current;

            // 如果终点已经在探索节点, 则找到
			// The goal test is done when a node is taken from the open collection, not when it is
			// added. A cheaper route found later can still update costs before the node is taken.
			if (position.Equals(start)) {
                found = true;
                break;
            }
            
            // 扩展点
            step++;
            // The heuristic scale comes from the progress curve. For example, a constant curve
            // with weight 1.5 gives H = 1.5 * heuristic.
            float scale = progressCurve(weight, step, maxSteps);
            for (var dir = 0u; dir < GetNeighborCount(); ++dir) {	// 向每个方向探索
                var next = position;								// 基于最近点探索
                // The search slides up to max step cells in one direction and stops on the last
                // free cell before a block. If the first cell is blocked, next falls back to
                // position and is skipped.
                for (var j = 0; j < GetMaxStep(); ++j) {			// 滚动至这个方向直到障碍
                    next = next.Add(directions[dir]);
                    
                    if (!IsBlocked(next)) {
                        continue;
                    }
                    
                    next = next.Subtract(directions[dir]);
					break;
                }
                if (next.Equals(position)) {						// 不能是刚才的起始点
                    continue;
                }
                
                // 寻找临近点(不在探索树里的)
                // A cell still waiting in the open collection is in the tree, so a cheaper route
                // lowers its cost below.
                if (!visited.TryGetValue(next.ToKey(), out var known)) {
                    tree.TryGetValue(next.ToKey(), out known); }
                
                // The cost charges each cell the slide moved. For example, a diagonal slide that a
                // block stops after 2 of max step 3 cells adds 2*14 = 28.
                var cost = current.GetCost() + (uint)Heuristics.ChebyshevDistance(next, position) * (uint)(dir < 4 ? 10 : 14);	// 到起点的移动路径值 + 本次探索花费( 到临近点这一段距离, 斜到为14, 否则10
                if (known == null) {								// 完全没有探索过的临点( 即: 没有到达过 )
                    // Kind stores 10 + direction index, which is 10..17. This is the direction
                    // taken from the parent.
                    next.SetKind((byte)(10 + dir));					// 记录转向
                    var node = new SearchNode();
                    node.SetPosition(next);							// 记录当前位置
                    node.SetParent(current);						// 上一点.　回溯每个节点时，通过 closed_list表找父节点
                    node.SetCost(cost);								// 到起点的路径值
                    node.SetHeuristic((uint)(scale * heuristic(node.GetPosition(), start)));	// 预计到终点的长度
                    open.Add(node);									// 放入已知路径表
                    costSet.Add(next);								// 放入成本表
                    tree.Add(next.ToKey(), node);					// 放入探索树
                }else{												// 往期到达过的, or still waiting in the tree
                    // 如果回溯时, 这个点到起始点距离更小, 则重置到点G值和上临近点
                    if (cost < known.GetCost()) {
                        known.SetParent(current);					// 更新上临近点
                        known.SetCost(cost);						// 更新到起始点的路径值
                        known.SetPosition(next.WithKind((byte)(10 + dir)));	// 记录转向
                        open.Update(known, known);					// re-sorts it while it waits
                    }
                }
            }
        } while (open.Count > 0);

        // 回溯路径
        while (current != null) {
            path.Add(current.GetPosition());
            current = current.GetParent();
        }

        // 平滑轨迹
        for (var i = 1; i < path.Count; ++i) {									// 从通往起点的最后一根轨迹下一点开始
            // Each point takes the kind of the next point, so each turn marker sits on the cell
            // the move leaves from. The last point keeps its own kind.
            path[i-1] = path[i-1].WithKind(path[i].GetKind());					// 轨迹加转向
        }

        return new WorldState() {					// 寻路结果
            Found = found,						// 是否找到
            Path = path,						// 路径
            OpenCells = costSet,					// 成本表
            Tree = tree,                   		// 探索树
            MaxDepth = depth,                   		// 最大深度
        };
    }
    /// <summary>
    /// This works like FindPath, but each direction tries a jump first. If the jump fails, next
    /// stays at position and the move is dropped.
    /// </summary>
    public WorldState FindJumpPath(Point start, Point end) {		// 寻路
        var current = null as SearchNode;							// 当前节点, 只用于回溯时循环查找
        var path = new List<Point>();								// 待返回路径
        if (IsBlocked(start) || IsBlocked(end))                   	// 起止点存在阻挡
        {     
            return default(WorldState);              				// 阻挡
        }
        
        var found = false;											// 是否找到
        var costSet = new HashSet<Point>();							// 成本表(仅 G 或 GH 小的key)
        var open = new ItemCollection<SearchNode>((int)(GetWidth() * GetHeight()));	// 已知路径表
        var root = new SearchNode();
        root.SetPosition(end);										// 起点反向寻路
        var visited = new Dictionary<ulong, SearchNode>();			// 遍历过的点(扩展前)
        var tree = new Dictionary<ulong, SearchNode>();				// 探索树(扩展后)
        open.Add(root);

        var maxSteps = GetWidth() * GetHeight();					// 最大次数
        var step = 0u;												// 步数
        var depth = 0;												// 深度. 统计最大深度
        do {
            // 深度统计
            if (open.Count > depth) {
                depth = open.Count; }

            // 取出没有探索过的点准备向下探索
            current = open.Dequeue();
            var position = current.GetPosition();

            // 移出成本表
            costSet.Remove(position);

            // 遍历过的点
            visited[position.ToKey()] = current;

            // 如果终点已经在探索节点, 则找到
            if (position.Equals(start)) {
                found = true;
                break;
            }
            
            // 扩展点
            step++;
            float scale = progressCurve(weight, step, maxSteps);
            for (var dir = 0; dir < GetNeighborCount(); ++dir) {	// 向每个方向探索
                var next = position;								// 基于最近点探索
                if(dir < 4) {
                    var jumped = next;
                    if(TryJumpStraight(ref jumped, directions[dir], start)) {
                        next = jumped;
                    }
                }else{
                    var jumped = next;
                    if(TryJumpDiagonal(ref jumped, directions[dir], start)) {
                        next = jumped;
                    }
                }
                
                if (next.Equals(position)           // 不能是刚才的点
                    || IsBlocked(next)) {           // 阻挡(出界, 阻挡, 代理)
                    continue;
                }
                
                // 寻找临近点(不在探索树里的)
                // As in FindPath, a cell still waiting in the open collection is in the tree.
                if (!visited.TryGetValue(next.ToKey(), out var known)) {
                    tree.TryGetValue(next.ToKey(), out known); }
                
                // A jump is charged 10 or 14 for each cell it crosses, as in FindPath.
                var cost = current.GetCost() + (uint)Heuristics.ChebyshevDistance(next, position) * (uint)(dir < 4 ? 10 : 14);	// 到起点的移动路径值 + 本次探索花费( 到临近点这一段距离, 斜到为14, 否则10
                if (known == null) {                // 完全没有探索过的临点( 即: 没有到达过 )
                    next.SetKind((byte)(10 + dir));	// 记录转向
                    var node = new SearchNode();
                    node.SetPosition(next);         // 记录当前位置
                    node.SetParent(current);        // 上一点.　回溯每个节点时，通过 closed_list表找父节点
                    node.SetCost(cost);		        // 到起点的路径值
                    node.SetHeuristic((uint)(scale * heuristic(node.GetPosition(), start)));	// 预计到终点的长度
                    open.Add(node);                 // 放入已知路径表
                    costSet.Add(next);              // 放入成本表
                    tree.Add(next.ToKey(), node);   // 放入探索树
                }else{                              // 往期到达过的点, or still waiting in the "探索树"
                    // 如果回溯时, 这个点到起始点距离更小, 则重置到点G值和上临近点
                    if (cost < known.GetCost()) {
                        known.SetParent(current); 	// 更新上临近点
                        known.SetCost(cost);		// 更新到起始点的路径值
                        known.SetPosition(next.WithKind((byte)(10 + dir)));	// 记录转向
                        open.Update(known, known);	// re-sorts it while it waits
                    }
                }
            }
        } while (open.Count > 0);

        // 回溯路径
        while (current != null) {
            path.Add(current.GetPosition());
            current = current.GetParent();
        }

        // 平滑轨迹
        for (var i = 1; i < path.Count; ++i) {									// 从通往起点的最后一根轨迹下一点开始
            path[i-1] = path[i-1].WithKind(path[i].GetKind());					// 轨迹加转向
        }

        return new WorldState() {					// 寻路结果
            Found = found,						// 是否找到
            Path = path,						// 路径
            OpenCells = costSet,					// 成本表
            Tree = tree,                   		// 探索树
            MaxDepth = depth							// 最大深度
        };
    }
    /// <summary>
    /// For a straight move direction, the check returns true when a side cell is blocked but the
    /// cell diagonally ahead on that side is free, which marks a forced neighbour, also when the
    /// cell ahead is blocked: the diagonal move reaches it around the wall's end.
    /// </summary>
    public bool HasDiagonalCut(Point start, Point direction) {	// 掐角检查. 如端点左/右下有物体, 不允许斜角移动(只做临近点进入检查, 点本身会在扩展前被阻挡调除
        Point forward, left;
        forward = start.Offset(direction.GetX(), direction.GetY());			// 转过来点
        left = start.Offset(direction.GetY(), direction.GetX());			// 转过来后左边点
        var right = start.Offset(-direction.GetY(), -direction.GetX());		// 转过来后右边点
        var forwardLeft = forward.Offset(direction.GetY(), direction.GetX());		// 去的点向左
        var forwardRight = forward.Offset(-direction.GetY(), -direction.GetX());	// 去的点向右

        if(IsBlocked(left) && !IsBlocked(forwardLeft) || IsBlocked(right) && !IsBlocked(forwardRight)) {
            return true; }							// 避免死角倒角返回( 如在终点左下的有障碍..."左下死角", 如果起点不在"左下". 如果这种情况返回true则会进入这个"死角"

        return false;
    }
    public bool HasStraightCut(Point start, Point direction) {	// 掐角检查(4方向)
        Point forward, left, right, forwardLeft, forwardRight;
        forward = start.Offset(direction.GetX(), direction.GetY());			// 转过来点
        left = start.Offset(-direction.GetX(), 0);					// 转过来后左边点
        right = start.Offset(0, -direction.GetY());					// 转过来后右边点
        forwardLeft = forward.Offset(-2 * direction.GetX(), 0);		// 去的点向左
        forwardRight = forward.Offset(0, -2 * direction.GetY());		// 去的点向右

        if (IsBlocked(forward)) {					// 进入一般性检查
            return false;
        }
        if(IsBlocked(left) && !IsBlocked(forwardLeft) || IsBlocked(right) && !IsBlocked(forwardRight)) {
            return true; }					// 避免死角倒角返回( 如在终点左下的有障碍..."左下死角", 如果起点不在"左下". 如果这种情况返回true则会进入这个"死角"

        return false;
    }
    public bool TryJumpStraight(ref Point start, Point direction, Point goal) {	// 直线方向移动(规避优先)
        do {
            // Point is a value type and Add returns a new point, as in FindPath.
            start = start.Add(direction);                        		// 移动
            if (start.Equals(goal)) {               			// 是否直线点
                return true;
            }

            var ahead = start.Offset(direction.GetX(), direction.GetY());	// 前方点
            // In 4 directions no diagonal scan finds the turns, so the jump stops where a side opens.
            if (GetNeighborCount() == 4 && !IsBlocked(start)
                && (!IsBlocked(start.Offset(direction.GetY(), direction.GetX())) || !IsBlocked(start.Offset(-direction.GetY(), -direction.GetX())))) {
                return true; }									// 可转向
            if (IsBlocked(start) || IsBlocked(ahead) && !HasDiagonalCut(start, direction)) {	// 如果点和前方点是阻挡, unless a side opens past the wall
                return false;                                   // 找旁边
            }
        } while (!HasDiagonalCut(start, direction));                  // 只是这样为了规避，调回来检查掐角

        // This is reached only when a forced neighbour is found; start then holds that cell.
        return true;           								// 直线点未找到, 已经为斜向
    }
    public bool TryJumpDiagonal(ref Point start, Point direction, Point goal) {	// 斜向移动(规避优先)
        do {
            start = start.Add(direction);                        		// 移动
            if (start.Equals(goal)) {               			// 是否直线点
                return true;
            }
            if(IsBlocked(start)) {              				// 如果点是终止状态
                return false;
            }

            Point side = start;                      			// 横向找直线
            // Side steps back one cell, so the straight scan's first move lands on start again.
            side = side.Subtract(direction.Offset(0, -direction.GetY()));
            if(TryJumpStraight(ref side, direction.Offset(0, -direction.GetY()), goal)) {
                return true;
            }

            side = start;                      					// 纵向找直线
            side = side.Subtract(direction.Offset(-direction.GetX(), 0));
            if(TryJumpStraight(ref side, direction.Offset(-direction.GetX(), 0), goal)) {
                return true;
            }
        } while (!HasStraightCut(start, direction));                	// 只是这样为了规避，调回来检查掐角

        return true;      										// 直线点未找到, 已经为"横/纵向"
    }
    /// <summary>
    /// This is a greedy depth-first search. Each step pushes only the one unseen neighbour with the
    /// lowest estimate, and when no neighbour qualifies it pops and backtracks.
    /// </summary>
    public WorldState FindDepthFirstPath(Point start, Point end) {	// 深度优先寻路
        var current = null as SearchNode;							// 当前节点, 只用于回溯时循环查找
        var path = new List<Point>();								// 待返回路径
        if (IsBlocked(start) || IsBlocked(end))                   	// 起止点存在阻挡
        {
            return default(WorldState);              				// 阻挡
        }

        var found = false;											// 是否找到
        var stack = new Stack<SearchNode>();						// 遍历过的点
        var costSet = new HashSet<Point>();							// 成本表(仅 G 或 GH 小的key)

        var visited = new Dictionary<ulong, SearchNode>();			// 遍历过的点(扩展前)
        var tree = new Dictionary<ulong, SearchNode>();				// 探索树(扩展后)
        var best = new SearchNode(); 
        best.SetPosition(end);										// 起点反向寻路
        stack.Push(best);				    						// 起点入已知表

        var maxSteps = GetWidth() * GetHeight();					// 最大次数
        var step = 0u;												// 步数
        var depth = 0;												// 深度. 统计最大深度

        // It copies only the first 4 or 8 directions so the indices match the neighbour count.
        var neighbors = new Point[(int)GetNeighborCount()];
        System.Array.Copy(directions, neighbors, GetNeighborCount());

        while (stack.Count > 0) {				// 打洞告终
            // 深度统计
            if (stack.Count > depth) {
                depth = stack.Count;
            }

            // 取出没有探索过的点准备向下探索
            current = stack.Peek();
            var position = current.GetPosition();
            if (position.Equals(start)) {
                found = true;
                break;
            }

            costSet.Remove(current.GetPosition());
            visited[position.ToKey()] = current;

            // 扩展点
            var bestEstimate = uint.MaxValue;							// 探索的最小路径值
            var expanded = false;										// 是否启发

            step++;
            float scale = progressCurve(weight, step, maxSteps);
            for (var dir = 0u; dir < GetNeighborCount(); ++dir) {		// 每个邻居转向监测
                var next = current.GetPosition();						// 基于最近点探索
                for (var j = 1; j <= GetMaxStep(); ++j) {				// 向每个方向探索
                    next = next.Add(neighbors[dir]);
                    if (!IsBlocked(next)) {
                        continue;
                    }

                    next = next.Subtract(neighbors[dir]);	
                    break;
                }

                if (next.Equals(current.GetPosition())  // 不能是刚才的点
                    || costSet.Contains(next)) {        // "H/探索表"里有
                    continue;
                }

                // 寻找临近点(不在探索树里的)
                visited.TryGetValue(next.ToKey(), out var known);

                if (known == null) {
                    // 完全没有探索过的临点( 即: 没有到达过 )
                    var cost = current.GetCost() + (uint)Heuristics.ChebyshevDistance(next, position) * (uint)(dir < 4 ? 10 : 14);	// 到起点的移动路径值 + 本次探索花费( 到临近点这一段距离, 斜到为14, 否则10
                    var estimate = (uint)(scale * heuristic(next, start));		// 预计到终点的长度
                    // Only an estimate strictly lower than the best so far wins, so on a tie the
                    // lower direction index is kept.
                    if (estimate < bestEstimate) {
                        bestEstimate = estimate;
                        best = new SearchNode();
                        best.SetPosition(next);                 // 记录当前位置
                        best.SetParent(current);                // 上临近点.　回溯时
                        best.SetCost(cost);                     // 到起点的路径值
                        
                        expanded = true;
                        tree[best.GetPosition().ToKey()] = best;	// 放入探索树
                    }
                }else{													// 往期到达过的点
                    // 如果经由这个点到起始点距离更小, 则重置当前点的G值和上临近点
                    var cost = known.GetCost() + (uint)Heuristics.ChebyshevDistance(next, position) * (uint)(dir < 4 ? 10 : 14);
                    // This re-parents the current node through a cheaper neighbour it has already
                    // visited, the opposite way round from FindPath.
                    if (cost < current.GetCost()) {
                        current.SetParent(known);						// 更新上临近点
                        current.SetCost(cost);							// 更新到起始点的路径值
                    }
                }
            }

            if (expanded) {
                stack.Push(best);
                costSet.Add(best.GetPosition());
            }else{																	// 邻居点无启发
                /* 思考:
                 * 当前探索点的邻居都走过, 或当前点非启发. 将丢掉当前点, 让当前点的上临近点尝试启发第三转向
                 */
                {														// 退出当前点
                    var dropped = stack.Pop();
                    costSet.Remove(dropped.GetPosition());
                    // Step is lowered on backtrack, so the progress curve sees the stack depth and
                    // not the total number of expansions.
                    --step;
                }
            }
        }

        // 回溯路径
        while (current != null) {
            path.Add(current.GetPosition());
            current = current.GetParent();
        }

        // 平滑轨迹
        for (var i = 1; i < path.Count; ++i) {									// 从通往起点的最后一根轨迹下一点开始
            path[i-1] = path[i-1].WithKind(path[i].GetKind());					// 轨迹加转向
        }

        return new WorldState() {					// 寻路结果
            Found = found,						// 是否找到
            Path = path,						// 路径
            OpenCells = costSet,					// 成本表
            Tree = tree,                   		// 探索树
            MaxDepth = depth,              			// 最大深度
        };
    }
}
