<?php
// Stand-in for the shop package's store settings page: writes the store's details into the settings table.
require __DIR__ . '/includes/functions/database.php';
try {
  $db = install_db_connect($_POST['db_database']);
  $statement = $db->prepare('REPLACE INTO configuration (configuration_key, configuration_value) VALUES (?, ?)');
  foreach (array('STORE_NAME' => 'store_name', 'STORE_OWNER' => 'store_owner',
                 'STORE_OWNER_EMAIL_ADDRESS' => 'store_owner_email', 'EMAIL_FROM' => 'email_from',
                 'STORE_COUNTRY' => 'store_country', 'STORE_ZONE' => 'store_zone',
                 'STORE_NAME_ADDRESS' => 'store_name_address') as $key => $param) {
    $value = $_POST[$param];
    $statement->bind_param('ss', $key, $value);
    $statement->execute();
  }
  echo 'successful';
} catch (mysqli_sql_exception $e) {
  echo $e->getMessage();
}
