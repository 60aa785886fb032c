// TorsaVel.Lib: CClock's client side. Reads the Clk_* values of the clock's DScript (CClock writes it in
// the designer) and shows the face with hour, minute and second hands about Clk_pos_L / Clk_pos_T.
function CClock_hand(id, length, thickness)
{
	var hand = CHtmlElement_create('div', 'clock_hand', document.body);
	hand.id = id;
	hand.style.position = 'absolute';
	hand.style.zIndex = Clk_zIndex + 1;
	hand.style.left = (Clk_pos_L - thickness / 2) + 'px';
	hand.style.top = (Clk_pos_T - length) + 'px';
	hand.style.width = thickness + 'px';
	hand.style.height = length + 'px';
	hand.style.transformOrigin = '50% 100%';
	hand.style.backgroundColor = '#000000';
	return hand;
}

function CClock_show()
{
	var face = CHtmlElement_create('img', null, document.body);
	face.id = 'Clk_face';
	face.src = Clk_image;
	face.style.position = 'absolute';
	face.style.left = (Clk_image_L + Clk_image_L_offset) + 'px';
	face.style.top = (Clk_image_T + Clk_image_T_offset) + 'px';
	face.style.width = (2 * Clk_pos_width + Clk_image_W_offset) + 'px';
	face.style.height = (2 * Clk_pos_height + Clk_image_H_offset) + 'px';
	face.style.zIndex = Clk_zIndex;

	var radius = Math.min(Clk_pos_width, Clk_pos_height);
	var hour = CClock_hand('Clk_hour', radius * 0.5, 4);
	var minute = CClock_hand('Clk_minute', radius * 0.75, 3);
	var second = CClock_hand('Clk_second', radius * 0.9, 1);

	function tick()
	{
		var now = new Date();
		hour.style.transform = 'rotate(' + (now.getHours() % 12 * 30 + now.getMinutes() / 2) + 'deg)';
		minute.style.transform = 'rotate(' + (now.getMinutes() * 6 + now.getSeconds() / 10) + 'deg)';
		second.style.transform = 'rotate(' + now.getSeconds() * 6 + 'deg)';
	}
	tick();
	setInterval(tick, 1000);
}

window.addEventListener('load', CClock_show);
