<?php
// Stand-in for the shop package's setup: writes the database settings into this copy's
// configure.php files and imports the schema.
require __DIR__ . '/includes/functions/database.php';
$settings = "<?php\n";
foreach (array('DB_SERVER' => 'db_server', 'DB_SERVER_USERNAME' => 'db_username',
               'DB_SERVER_PASSWORD' => 'db_password', 'DB_DATABASE' => 'db_database') as $name => $param) {
  $settings .= "define('" . $name . "', " . var_export($_POST[$param], true) . ");\n";
}
$root = dirname(__DIR__);
if (file_put_contents($root . '/includes/configure.php', $settings) === false
    || file_put_contents($root . '/admin/includes/configure.php', $settings) === false) {
  exit('could not write configure.php');
}
try {
  $db = install_db_connect($_POST['db_database']);
  $db->multi_query(file_get_contents(__DIR__ . '/ecommerce_shopping_cart_software.sql'));
  while ($db->more_results()) {
    $db->next_result();
  }
  echo 'successful';
} catch (mysqli_sql_exception $e) {
  echo $e->getMessage();
}
